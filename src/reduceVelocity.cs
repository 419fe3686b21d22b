using UnityEngine;

/// <summary>
/// Makes this body copy the attached body's velocity and turn toward its rotation at up to 700
/// degrees per second.
/// </summary>
public class reduceVelocity : MonoBehaviour {

    public Rigidbody AttachedObjectRbody;

	private Rigidbody RBody;
	// Use this for initialization
	void Start () {
			RBody = GetComponent<Rigidbody> ();
	}
	// Update is called once per frame
	void Update () {
			RBody.velocity = AttachedObjectRbody.velocity;
		    
            transform.rotation =
                Quaternion.RotateTowards(transform.rotation, AttachedObjectRbody.gameObject.transform.rotation,
                    Time.deltaTime*700);
	}
}
