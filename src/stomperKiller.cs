/*
 * Kicks up dirt and plays a stomp sound each time the stomper drops below y 5, and kills any
 * chicken it touches.
 */
using UnityEngine;

public class stomperKiller : MonoBehaviour
{
    bool down;
    /// <summary>
    /// Starts true, so an object that is already low at start makes no stomp on the first frame.
    /// </summary>
    bool downbefore = true;
    public ParticleSystem DirtSystem;
    public AudioSource Audio;
    public AudioClip StompSound;
    public AudioClip PlayerStompHit;
	
	void Update ()
    {
        if (transform.position.y < 5f)
        {
            down = true;
        }
        else
        {
            down = false;
        }

        if (downbefore == false && down == true)
        {
            DirtSystem.Emit(60);
            Audio.PlayOneShot(StompSound);
        }
        
        downbefore = down;

	}

    void OnTriggerEnter(Collider Other)
    {
        if(Other.gameObject.name.Contains("Chicken"))
        {
            Audio.PlayOneShot(PlayerStompHit, 5);
            Other.gameObject.GetComponent<chickenmove>().Die("Stomper");
            // After the hit, the stomper moves to layer 0, the Default layer.
            gameObject.layer = 0;
        }
        else
        {
            return;
        }
        
        
    }

    

 
}
