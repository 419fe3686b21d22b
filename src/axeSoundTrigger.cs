/*
 * Plays the woosh clip once on the first frame, and again each time the object swings back inside
 * the z band from -3 to 3.
 */
using UnityEngine;

public class axeSoundTrigger : MonoBehaviour
{
    AudioSource Audio;
    public AudioClip WooshClip;
    bool overLimit;
    bool wooshed;
	void Start ()
    {
        Audio = GetComponent<AudioSource>();
	}
	
	void Update ()
    {
        if(overLimit == false && wooshed == false)
        {
            Audio.PlayOneShot(WooshClip);
            wooshed = true;
        }
        if(transform.position.z > 3 || transform.position.z < -3)
        {
            // Leaving the band rearms the sound, which plays on the frame after z returns inside
            // it.
            overLimit = true;
            wooshed = false;
        }
        else
        {
            overLimit = false;
            
        }
	}
}
