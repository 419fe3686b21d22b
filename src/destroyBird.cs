/*
 * Watches the play area around the chicken. Leaving the trigger shows the distance text and kills
 * the chicken if it is out of bounds; re-entering hides the text. Pressing keypad Enter kills it
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class destroyBird : MonoBehaviour
{
    public GameObject Chicken;
    public Text DistanceText;
	void Start () {
		
	}

	void Update () {
	    if (Input.GetKeyDown(KeyCode.KeypadEnter))
	    {
	        Chicken.GetComponent<chickenmove>().Die("Suicide");
	    }
	}

    void OnTriggerExit(Collider Other)
    {
        if (Other.gameObject != Chicken)
        {
            return;
        }
        DistanceText.enabled = true;

        // Outside z from -10 to 10, or y from 0 to 20, the chicken dies; leaving at z 12, for
        // example, reloads the tutorial through the Suicide cause.
        if (Chicken.transform.position.z > 10 || Chicken.transform.position.z < -10 ||
            Chicken.transform.position.y < 0 || Chicken.transform.position.y > 20)
        {
            Chicken.GetComponent<chickenmove>().Die("Suicide");
        }
    }

    void OnTriggerEnter(Collider Other)
    {
        if (Other.gameObject == Chicken)
        {
            DistanceText.enabled = false;
        }
    }
}
