/*
 * Lets a shelf hat be worn. Start adds a large trigger sphere, and once the two-second timer has
 * run out and allowed is true, a Chicken-named collider entering it puts hat myIndex from
 * hatController on and removes this copy.
 */
using UnityEngine;

public class putOnColision : MonoBehaviour {

    public int myIndex;
    public hatController h;

    public wearHat wear;

    public SphereCollider collider;


    private float waitTimer = 2;

    public bool allowed = true;

    // Start is called before the first frame update
    void Start()
    {
        collider = gameObject.AddComponent<SphereCollider>();
        collider.radius = 100;
        collider.isTrigger = true;
    }

    // Update is called once per frame
    void Update()
    {

        // Any y offset of the sphere is reset to the object's origin.
        if(collider.center.y != 0) {
            collider.center = new Vector3(0, 0, 0);
        }

        waitTimer -= Time.deltaTime;

    }
    void OnTriggerEnter(Collider Other) {

        if (!allowed)
            return;

        if (waitTimer<0 && Other.name.Contains("Chicken")) {
            wear.PutOnHat(h.HatList[myIndex]);
            Destroy(gameObject);
            waitTimer = 2;
        }

    }
}
