/*
 * Sets the material of every renderer on whatever enters the trigger, including its children, to
 * afterMat.
 */
using UnityEngine;

public class devRoomScript : MonoBehaviour
{

    public Material afterMat;

    void OnTriggerEnter(Collider Other) {

        Renderer[] childs = Other.GetComponentsInChildren<Renderer>();

        foreach (var child in childs) {
            child.material = afterMat;
        }

    }
}
