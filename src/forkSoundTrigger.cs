/*
 * Plays WooshClip once, one frame after this object drops from y of -5 or above to below it.
 */
using UnityEngine;

public class forkSoundTrigger : MonoBehaviour
{
    public AudioSource Audio;
    public AudioClip WooshClip;

    bool overLimit;

    /// <summary>
    /// Starts true so nothing plays before the object has first been at or above -5.
    /// </summary>
    bool wooshed = true;

    private void Update() {

        if (!overLimit && !wooshed) {
            Audio.PlayOneShot(WooshClip);
            wooshed = true;
        }

        if (transform.position.y >= -5) {
            overLimit = true;
            wooshed = false;
        }
        else {
            overLimit = false;
        }

    }

}
