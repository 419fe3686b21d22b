using UnityEngine;

/// <summary>
/// Plays the scissor clip once each time the object moves to z of 6 or less; staying there does not
/// replay it.
/// </summary>
public class scissorSoundTrigger : MonoBehaviour
{
    public AudioSource Audio;
    public AudioClip ScissorClip;

    bool triggered;
    bool triggeredBefore;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(transform.position.z <= 6) {
            triggered = true;

            if(triggered != triggeredBefore)
                Audio.PlayOneShot(ScissorClip);

        }
        else {
            triggered = false;
        }

        triggeredBefore = triggered;
    }
}
