using UnityEngine;

/// <summary>
/// On each entry, moves the water particles onto the entering object, parents them to it and plays
/// them, so they follow the last object to enter.
/// </summary>
public class waterController : MonoBehaviour {
    public ParticleSystem waterSys;
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    void OnTriggerEnter(Collider Other) {
        waterSys.transform.position = Other.transform.position;
        waterSys.transform.parent = Other.transform;
        waterSys.Play();
    }
}
