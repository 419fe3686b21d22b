/*
 * Places this object at the target plus an offset each frame, in LateUpdate after other updates.
 */
using UnityEngine;

public class FollowTarget : MonoBehaviour {

	public Transform target;
	public Vector3 offset = new Vector3(0f, 7.5f, 0f);

	void LateUpdate () 
	{
		try {
			transform.position = target.position + offset;
		} catch {}
	}
}
