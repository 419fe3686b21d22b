using UnityEngine;

/// <summary>
/// Each frame draws a two-point line between the other object and this one, each with its own
/// offset.
/// </summary>
public class lineConnector : MonoBehaviour
{
    public GameObject OtherObject;
    public Vector3 OtherObjectDiff;
    public Vector3 ThisObjectDiff;
    LineRenderer line;
	// Use this for initialization
	void Start ()
    {
        line = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Point 0 is the other object and point 1 is this one; the LineRenderer needs at least two
        // positions.
        line.SetPosition(0, OtherObject.transform.position + OtherObjectDiff);
        line.SetPosition(1, gameObject.transform.position + ThisObjectDiff);

	}
}
