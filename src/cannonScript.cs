/*
 * Launches rigidbodies that enter the trigger (skipping colliders whose name contains Physics)
 * along CannonTop's up axis after WaitTime, then shows the Explosion object and plays
 * ExplosionClip. Each entry starts its own Shoot coroutine, and the shared exploded flag lets only
 * the first one fire until SetExplosionFalse clears it two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class cannonScript : MonoBehaviour {

    AudioSource Audio;

    public AudioClip ExplosionClip;

    public GameObject CannonTop;
    public GameObject Explosion;

    public float WaitTime;

    public float shootForce = 50;

    public bool rotate = true;

    Animator Anim;

    bool exploded;
    // Start is called before the first frame update
    void Start() {
        Audio = GetComponent<AudioSource>();    
        Anim = GetComponent<Animator>();
    }

    void OnTriggerEnter(Collider Other) {

        if (Other.name.Contains("Physics"))
            return;

        if (!Other.GetComponent<Rigidbody>())
            return;

        // The player does not set off the Rotate animation, but any other rigidbody does.
        if (Other.tag == "Player") {
            rotate = false;
        }
        else { rotate = true; }

        if(rotate)
         Anim.SetTrigger("Rotate");


        StartCoroutine(Shoot(Other.GetComponent<Rigidbody>()));

    }

    IEnumerator Shoot(Rigidbody ObjectToShoot) {

        yield return new WaitForSeconds(WaitTime);

        // An entry whose delay ends while an explosion is showing is dropped, not queued.
        if (exploded)
            yield break;

        exploded = true;

        ObjectToShoot.AddForce(CannonTop.transform.up * shootForce);


        Explosion.SetActive(true);

        StartCoroutine(SetExplosionFalse());

        Audio.PlayOneShot(ExplosionClip);

    }

    IEnumerator SetExplosionFalse() {

        yield return new WaitForSeconds(2);

        exploded = false;

        Explosion.SetActive(false);
    }

}
