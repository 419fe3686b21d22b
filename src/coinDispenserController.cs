/*
 * Spawns copies of the Coin template at the template's own pose, one every dispenseSpeed seconds,
 * each nudged along +x, from a coroutine that restarts itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class coinDispenserController : MonoBehaviour
{
    public GameObject Coin;

    public int dispenseAmount;
    public float dispenseSpeed;

    Animator Anim;

    void Start()
    {
        Anim  = GetComponent<Animator>();
        StartCoroutine(DispenseCoins());
    }

    public IEnumerator DispenseCoins() {

        yield return new WaitForSeconds(dispenseSpeed);

        GameObject coininst = Instantiate(Coin, Coin.transform.position, Coin.transform.rotation);
        coininst.GetComponent<Rigidbody>().AddForce(new Vector3(1, 0, 0));
        dispenseAmount -= 1;
        Anim.SetTrigger("DispCoin");

        // The check comes after the decrement, so dispenseAmount 3 gives four coins (3, 2, 1, 0,
        // then -1 stops).
        if (dispenseAmount >= 0) {
            StartCoroutine(DispenseCoins());
        }

    }

}
