/*
 * Once the chicken has died, this turns Rocket into a physics body with a large box collider. It
 * then pushes the rocket backwards along this object's forward axis each frame with a force of
 * about 500 units per second.
 */
using UnityEngine;

public class rocketHatScript : MonoBehaviour
{
    public GameObject Rocket;
    public chickenmove ChickenScript;
    bool init = false;

    Rigidbody r;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (ChickenScript.died && init == false) {
            init = true;
            r = Rocket.AddComponent<Rigidbody>();

            Rocket.AddComponent<BoxCollider>().size = new Vector3(200, 50, 50);

            r.angularDrag = 1;
            
        }
        else if (ChickenScript.died) {
            // If the rigidbody is gone, a new one is added and given a single small push.
            if (!r) {
                r = Rocket.AddComponent<Rigidbody>();

                r.AddForce(-transform.forward);
            }
            else {
                r.AddForce(-transform.forward * Time.deltaTime * 500);


            }
        }
    }
}
