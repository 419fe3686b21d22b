/*
 * When a collider whose name contains Chicken enters, this plays BarkClip, sets the mixer's Pitch
 * to 0.85 and records the score's current max distance. After 0.1 seconds it flips the chicken's
 * steering to inverted and starts the dazed particles. While steering is inverted, Update spins
 * the particles and calls StopInvert once the max distance is 50 below the recorded value.
 * barkDistance is static, so every instance shares it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class dogModController : MonoBehaviour
{
    public Animator Anim;

    public ParticleSystem dazedSystem;

    public chickenmove chickenScript;

    public scoreCounter Score;

    public AudioMixer Mixer;

    public AudioSource Audio;

    public AudioClip BarkClip;
    public static float barkDistance = 1;
    // Update is called once per frame
    void Update()
    {
        if (chickenScript.invertSteering) {

            dazedSystem.gameObject.transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 50, Space.Self);


            // Example: a bark recorded at 120 ends once currentMaxDistance reaches 70 or less.
            if (Score.currentMaxDistance <= barkDistance -50) {
                StopInvert();
            }
        }
    }


    void OnTriggerEnter(Collider Other) {

        if(Other.name.Contains("Chicken")) {

            Audio.PlayOneShot(BarkClip,2);

            InvertSteering();

            Anim.SetTrigger("Bark");

            Mixer.SetFloat("Pitch", 0.85f);

        }

    }

    void InvertSteering() {

        if (Score == null)
        {
            Score = chickenScript.gameObject.GetComponent<scoreCounter>();
        }

        // This is recorded before the already-inverted check, so a repeat hit moves the reference
        // distance without toggling again.
        barkDistance = Score.currentMaxDistance;

        if (chickenScript == null)
        {
            chickenScript = GameObject.FindWithTag("Player").GetComponent<chickenmove>();
        }

        if (chickenScript.invertSteering)
            return;

        if (dazedSystem == null)
            dazedSystem = GameObject.Find("DazedSystem").GetComponent<ParticleSystem>();

        if (dazedSystem.isPlaying)
            dazedSystem.Stop();
        else
            dazedSystem.Play();

        StartCoroutine(changeSteering());

    }

    void StopInvert() {

        dazedSystem.Stop();
        Mixer.SetFloat("Pitch", 1f);
        chickenScript.invertSteering = false;

    }

    IEnumerator changeSteering() {

        yield return new WaitForSeconds(0.1f);

        chickenScript.invertSteering = !chickenScript.invertSteering;

    }

}
