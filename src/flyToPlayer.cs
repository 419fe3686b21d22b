/*
 * Drives a bee clone that drops straight down briefly, then homes in on the player and bursts on
 * its first collision with anything whose name lacks "Bee". The object whose name lacks "Clone" is
 * marked as the original and neither moves nor dies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flyToPlayer : MonoBehaviour
{
    public GameObject Player;
    public ParticleSystem BeeExplodeSystem;
    bool orig;
    public AudioClip PoofClip;
    public float floughtDownTimer = 0.1f;
    public float speed = 7;
	void Start ()
    {
		if(!gameObject.name.Contains("Clone"))
        {
            orig = true;
        }
	}
	
	void Update ()
    {
		if(!orig)
        {
            // For floughtDownTimer seconds the bee falls at 10 units/s facing down; after that,
            // physics is switched on and it steers.
            if(floughtDownTimer < 0f)
            {
                GetComponent<Rigidbody>().isKinematic = false;
                if (Player == null)
                {
                    Player = GameObject.FindWithTag("Player");
                }

                // Turns toward the player at up to 250 degrees/s. The integer Random.Range gives
                // -1 or 0 per axis, so the aim point jitters each frame.
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(Player.transform.position - (transform.position + new Vector3(Random.Range(-1, 1), Random.Range(-1, 1), Random.Range(-1, 1)))), Time.deltaTime * 250f);
                transform.position += transform.forward * Time.deltaTime * speed;
            }
            else
            {
                transform.rotation = Quaternion.LookRotation(Vector3.down);
                transform.position += new Vector3(0f, -10f * Time.deltaTime, 0f);
                floughtDownTimer -= Time.deltaTime;
            }

            
            
        }
	}

    void OnCollisionEnter(Collision Col)
    {
        if(!orig)
        {
            if (!Col.collider.name.Contains("Bee"))
            {
                Die();
            }
        }
        
    }

    void Die()
    {
        AudioSource.PlayClipAtPoint(PoofClip, transform.position, 2);
        BeeExplodeSystem.gameObject.SetActive(true);
        BeeExplodeSystem.Play();
        Destroy(gameObject);
        // Destroy is deferred to the end of the frame, so detaching here still keeps the particles
        // alive, and they get 3 s to play.
        BeeExplodeSystem.transform.parent = null;
        Destroy(BeeExplodeSystem.gameObject, 3);
    }
    public IEnumerator DestroyWithWait(GameObject Thing, float Time)
    {
        yield return new WaitForSeconds(Time);
        Destroy(Thing);
    }


}
