/*
 * On the first entry into the trigger, this turns on the hinge spring, enables the animator, lets
 * the Turd fall under physics and plays the flush clip. After 4.5 seconds the turd is frozen, set
 * upright, has its sphere collider turned off and is flattened.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class toiletModuleController : MonoBehaviour
{

    public Animator Anim;

    public GameObject Turd;

    BoxCollider Trigger;

    bool triggered;

    public HingeJoint Spring;

    public AudioSource Audio;

    public AudioClip FlushClip;

    // Start is called before the first frame update
    void Start()
    {
        Trigger = GetComponent<BoxCollider>();
    }

    void OnTriggerEnter() {
        if (!triggered) {
            Spring.useSpring = true;

            Anim.enabled = true;

            Turd.GetComponent<Rigidbody>().isKinematic = false;

            StartCoroutine(WaitTillDest());

            Audio.PlayOneShot(FlushClip);
        }

        // Set after the check, so every later entry does nothing.
        triggered = true;

        
    }

    IEnumerator WaitTillDest() {

        yield return new WaitForSeconds(4.5f);

        Turd.GetComponent<Rigidbody>().isKinematic = true;

        // The landed turd settles upright.
        Turd.transform.rotation = Quaternion.identity;

        Turd.GetComponent<SphereCollider>().enabled = false;
 
        // Flattening doubles x and z and halves y, so a scale of (1,1,1) becomes (2,0.5,2).
        Turd.transform.localScale = new Vector3(Turd.transform.localScale.x * 2, Turd.transform.localScale.y / 2, Turd.transform.localScale.z *2);
    }


}
