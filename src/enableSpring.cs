/*
 * Turns on this object's HingeJoint spring when anything enters the trigger if hasToBeChicken is
 * off. Otherwise it does so only for colliders whose names contain Chicken or Keque.
 */
using UnityEngine;

public class enableSpring : MonoBehaviour
{
    public bool hasToBeChicken = true;

    void OnTriggerEnter(Collider Other) {

        if (!hasToBeChicken) {
            GetComponent<HingeJoint>().useSpring = true;
        }
        else if (Other.name.Contains("Chicken")) {
            GetComponent<HingeJoint>().useSpring = true;
        }
        else if (Other.name.Contains("Keque")) {
            GetComponent<HingeJoint>().useSpring = true;
        }

    }

}
