/*
 * Stops any rigidbody that enters the trigger and moves it to puthere's position.
 */
using UnityEngine;

public class putthere : MonoBehaviour
{
    public Transform puthere;

    void OnTriggerEnter(Collider Other) {

        Other.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        Other.gameObject.transform.position = puthere.position;

    }


}
