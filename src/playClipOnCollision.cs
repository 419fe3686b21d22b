/*
 * Plays Sound from this object's AudioSource each time it starts touching a collider whose name
 * contains Domino.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class playClipOnCollision : MonoBehaviour
{

    AudioSource Audio;

    public AudioClip Sound;

    // Start is called before the first frame update
    void Start()
    {
        Audio = GetComponent<AudioSource>();
    }

    void OnCollisionEnter(Collision Col) {

        if (!Col.collider.name.Contains("Domino"))
            return;

        Audio.PlayOneShot(Sound);

    }

}
