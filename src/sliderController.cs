/*
 * Oscillates the object along z by up to delta around its start position; speed 2 gives a period
 * of about 3.1 s.
 */
using UnityEngine;

public class sliderController : MonoBehaviour
{
    Vector3 startPos;
    public float delta = 1.5f;
    public float speed = 2;
	void Start ()
    {
        startPos = transform.position;
	}
	
	void Update ()
    {
        Vector3 v = startPos;
        v.z += delta * Mathf.Sin(Time.time * speed);
        transform.position = v;

	}
}
