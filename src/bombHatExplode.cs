/*
 * Watches the chicken's died flag. On the first frame it is true, the explosion sound plays at
 * once, and 0.05 s later the explosion object is activated and both its force and particle
 * components are triggered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bombHatExplode : MonoBehaviour
{
    public GameObject Explosion;
    public chickenmove chickenScript;
    bool exploded;
    public AudioSource Audio;
    public AudioClip ExplosionClip;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(chickenScript.died && !exploded)
        {
            StartCoroutine(Explode());
            Audio.PlayOneShot(ExplosionClip);
            // This flag limits the explosion to one per component.
            exploded = true;
            print("Exploded!");
        }
    }

    public IEnumerator Explode()
    {
        yield return new WaitForSeconds(.05f);
        Explosion.SetActive(true);
        Explosion.GetComponent<ExplosionPhysicsForce>().Explode();
        Explosion.GetComponent<ParticleSystemMultiplier>().Explode();
    }
}
