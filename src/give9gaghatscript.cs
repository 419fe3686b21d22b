/*
 * When a Player-tagged collider enters, this marks the gaghat hat as bought, shows it through
 * Achievement, puts it on, opens its shelf slot and activates the particle object. Seven seconds
 * later it kills that player's chickenmove with Fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class give9gaghatscript : MonoBehaviour
{
    public GameObject ParticleSystem;

    public GameObject gaghat;
    public Achievement A;
    public wearHat w;
    public hatShelfScript HatShelfScr;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator DestroyBird(GameObject obj)
    {
        yield return new WaitForSeconds(7);

        obj.GetComponent<chickenmove>().Die("Fire");
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag!="Player") return;

        gaghat.GetComponent<Hat>().Bought =true;
        A.show(gaghat.GetComponent<Hat>());
        w.PutOnHat(gaghat);
        // The hat's myIndex is used as the index into the shelf's stripped hat list.
        HatShelfScr.Open(gaghat.GetComponent<Hat>().myIndex);

        ParticleSystem.SetActive(true);

        StartCoroutine(DestroyBird(other.gameObject));
    }
}
