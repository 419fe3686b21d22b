/*
 * Fires a row of five flamethrowers in sequence once the object's z reaches -7.88, then rearms
 * after the last flame dies out. Update starts WaitForNext, which lights entries 0 to 4 of
 * FlameThrowers `time` seconds apart, each with a sound and its own 3.5 s shut-off coroutine. The
 * list needs at least five entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class fireController : MonoBehaviour
{
    /// <summary>
    /// Stays true while a sequence runs; Update starts nothing until the shut-off count clears it.
    /// </summary>
    public bool triggered;
    int counter;
    public AudioSource Audio;
    public AudioClip FireClip;
    public List<GameObject> FlameThrowers = new List<GameObject>();
    public float time = 0.5f;
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		if(triggered == false)
        {
            if(gameObject.transform.position.z >= -7.88)
            {
                activateFlameThrower();
                triggered = true;
                
                
            }
        }	
	}

    public void activateFlameThrower()
    {
        StartCoroutine(WaitForNext(time));
    }

    /// <summary>
    /// With time 0.5, flames light at 0, 0.5, 1, 1.5 and 2 s and go out at 3.5 to 5.5 s, so the
    /// trigger rearms 5.5 s after firing. If z is still at or past -7.88 then, the next frame fires
    /// again.
    /// </summary>
    public IEnumerator WaitUntilDeactivate(GameObject Fire)
    {
        yield return new WaitForSeconds(3.5f);
        Fire.SetActive(false);
        counter++;
        // The fifth flame to go out, the last of a sequence, rearms the trigger.
        if (counter % 5 == 0)
            triggered = false;
    }

    public IEnumerator WaitForNext(float seconds)
    {
       
        FlameThrowers[0].SetActive(true);
        Audio.PlayOneShot(FireClip);
        StartCoroutine(WaitUntilDeactivate(FlameThrowers[0]));
        yield return new WaitForSeconds(seconds);
        FlameThrowers[1].SetActive(true);
        Audio.PlayOneShot(FireClip);
        StartCoroutine(WaitUntilDeactivate(FlameThrowers[1]));
        yield return new WaitForSeconds(seconds);
        FlameThrowers[2].SetActive(true);
        Audio.PlayOneShot(FireClip);
        StartCoroutine(WaitUntilDeactivate(FlameThrowers[2]));
        yield return new WaitForSeconds(seconds);
        FlameThrowers[3].SetActive(true);
        Audio.PlayOneShot(FireClip);
        StartCoroutine(WaitUntilDeactivate(FlameThrowers[3]));
        yield return new WaitForSeconds(seconds);
        FlameThrowers[4].SetActive(true);
        Audio.PlayOneShot(FireClip);
        StartCoroutine(WaitUntilDeactivate(FlameThrowers[4]));
    }
}
