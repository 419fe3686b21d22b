/*
 * Makes objects between this object and the player transparent each frame by capsule-casting
 * toward the player and calling BeTransparent on their AutoTransparent, adding one where missing.
 */
using UnityEngine;
using System.Collections;

public class clearSight : MonoBehaviour {
	public GameObject player;
	public float DistanceToPlayer = 5f;
	private LayerMask noTrans = 8;

	// Update is called once per frame
	void Update () {
		if (player == null)
			return;
			RaycastHit[] hits;
		// The capsule runs from here to 60% of the way to the player, radius 0.5, swept forward a
		// quarter of DistanceToPlayer: 1.25 units at the default 5.
		hits = Physics.CapsuleCastAll (transform.position, Vector3.Lerp((transform.position),player.transform.position,.6f),0.5f,transform.forward,(DistanceToPlayer/4));
			foreach (RaycastHit hit in hits) {
				Renderer R = hit.collider.GetComponent <Renderer> ();
				if (R == null)
					continue;
			// noTrans is 8 and is compared as a layer index, so objects on layer 8 stay opaque.
			if (hit.collider.gameObject.layer == noTrans)
				continue;
			if (hit.collider.gameObject.tag == "Player")
				continue;
				AutoTransparent AT = R.GetComponent <AutoTransparent> ();
				if (AT == null)
					AT = R.gameObject.AddComponent <AutoTransparent> ();
				AT.BeTransparent ();
			}
	}
	/// <summary>
	/// Run as a coroutine; after the wait it finds the player by tag if unset.
	/// </summary>
	public IEnumerator LateStart(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if(player == null)
			player = GameObject.FindGameObjectWithTag ("Player");
		DistanceToPlayer = Vector3.Distance(player.transform.position,gameObject.transform.position) - 0.4f;
	}
}
