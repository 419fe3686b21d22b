/*
 * Does the same as the other bark handler but without sound or mixer changes. A Chicken-named
 * collider entering records the score's max distance and, after 0.1 seconds, inverts the chicken's
 * steering with dazed particles. Update spins the particles and restores steering once the
 * distance drops 10 below the recorded value, which is stored per instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class dogModuleController : MonoBehaviour
{
    public Animator Anim;

    public ParticleSystem dazedSystem;

    public chickenmove chickenScript;

    public scoreCounter Score;

    /// <summary>
    /// Values serialized under the field name given in the attribute load into this field.
    /// </summary>
    [FormerlySerializedAs("cancerfloat")]
    public double barkDistance = 1;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        

        if (chickenScript.invertSteering) {

            dazedSystem.gameObject.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 50, Space.Self);


            // Example: a bark recorded at 42 restores steering once currentMaxDistance is 32 or
            // less.
            if (Score.currentMaxDistance <= barkDistance - 10) {
                print(Score.currentMaxDistance);
                print((barkDistance - 10));
                StopInvert();
            }
        }
    }


    void OnTriggerEnter(Collider Other) {

        if(Other.name.Contains("Chicken")) {

            InvertSteering();

            Anim.SetTrigger("Bark");

        }

    }

    void InvertSteering() {

        print("IING");

        // The distance is recorded even when steering is already inverted, which restarts the
        // 10-unit window.
        barkDistance = Score.currentMaxDistance;

        if (chickenScript.invertSteering)
            return;

        if (dazedSystem.isPlaying)
            dazedSystem.Stop();
        else
            dazedSystem.Play();

        StartCoroutine(changeSteering());

    }

    void StopInvert() {

        print("stop");

        dazedSystem.Stop();

        chickenScript.invertSteering = false;

    }

    IEnumerator changeSteering() {

        yield return new WaitForSeconds(0.1f);

        chickenScript.invertSteering = !chickenScript.invertSteering;

    }

}
