/*
 * While a collider whose name contains "Chicken" is inside the trigger, it is flattened and its
 * sphere collider shrinks; the radius it had on entry is restored when it leaves.
 */
using UnityEngine;

public class bedController : MonoBehaviour
{
    float radbefore;

    void OnTriggerEnter(Collider Other)
    {
        if(Other.name.Contains("Chicken"))
        {
            Other.transform.localScale = new Vector3(2,0.5f,2);

            radbefore = Other.GetComponent<SphereCollider>().radius;
            Other.GetComponent<SphereCollider>().radius = 0.1f;
        }
    }

    void OnTriggerExit(Collider Other)
    {
        if(Other.name.Contains("Chicken"))
        {
            // Exit resets the scale to 1 on every axis rather than to the scale it had on entry.
            Other.transform.localScale = new Vector3(1, 1, 1);

            Other.GetComponent<SphereCollider>().radius = radbefore;
        }
    }
}
