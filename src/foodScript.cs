/*
 * Plays the food particles while something is in the trigger and grows that object until its x
 * scale reaches 3. During growth the particles sit at ChickenMouth, and at full size they return
 * here and stop.
 */
using UnityEngine;

public class foodScript : MonoBehaviour {
    public GameObject ChickenMouth;

    public ParticleSystem foodSys;

    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter() {



        foodSys.Play();

    }

    void OnTriggerExit() {

        foodSys.Stop();

        // The particles return to this object once the visitor leaves.
        foodSys.transform.position = gameObject.transform.position;

    }

    void OnTriggerStay(Collider Other) {

        if (Other.gameObject.transform.localScale.x < 3) {
            foodSys.transform.position = ChickenMouth.transform.position;

            // Growth compounds at 10% of the current scale per second, so a scale of 1 reaches
            // about 1.1 after one second.
            Other.gameObject.transform.localScale += Other.transform.localScale * Time.deltaTime * 0.1f;

        }
        else {
            foodSys.transform.position = gameObject.transform.position;
            foodSys.Stop();
        }

    }

}
