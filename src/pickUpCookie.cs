/*
 * A one-time pickup. On the first Player-tagged entry it adds 50 to gameControllerScript.Money and
 * saves the money to savem.xml. It then plays a random eat clip on the player's AudioSource,
 * detaches and plays the crumble particles, and destroys its parent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class pickUpCookie : MonoBehaviour
{

    AudioSource Audio;

    public List<AudioClip> EatClips;

    bool eaten;

    public ParticleSystem CookieCrumble;

    // Start is called before the first frame update
    void Start()
    {
        Audio = GameObject.FindWithTag("Player").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerEnter(Collider Other) {

        // eaten blocks a second entry that arrives before the destroy takes effect.
        if (eaten)
            return;

        if (Other.tag == "Player") {

            eaten = true;

            gameControllerScript.Money += 50;

            gameControllerScript.GlobalSave_Money.myMoney = gameControllerScript.Money;

            SaveLoadMoney save = new SaveLoadMoney();
            save.Save("savem.xml", gameControllerScript.GlobalSave_Money);

            // Integer Random.Range excludes the maximum, so any index from 0 to Count-1 can come
            // up, played at volume scale 2.
            Audio.PlayOneShot(EatClips[UnityEngine.Random.Range(0,EatClips.Count)],2);

            CookieCrumble.Play();
            // Detaching keeps the crumble particles alive after the parent is destroyed below.
            CookieCrumble.transform.parent = null;

            StartCoroutine(DestroyCookie());

            Destroy(gameObject.transform.parent.gameObject);

        }

    }
    public IEnumerator DestroyCookie() {

        yield return new WaitForSeconds(5);

        Destroy(CookieCrumble);

    }

}
