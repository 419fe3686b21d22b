/*
 * Pushes every rigidbody within a radius of this object away from it, scaling radius, force and
 * lift by the ParticleSystemMultiplier on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExplosionPhysicsForce : MonoBehaviour {
	public float explosionForce = 4;

	public void Explode() 
	{
		float multiplier = GetComponent<ParticleSystemMultiplier>().multiplier;

		// With that class's default multiplier of 0.3, the radius is 3 units and the force 1.2.
		float explosionRadius = 10f * multiplier;

		Collider[] colliders = Physics.OverlapSphere(transform.position, explosionRadius);

		List<Rigidbody> rigidBodies = new List<Rigidbody>();

		foreach(Collider col in colliders)
		{
			// A body with several colliders shows up once per collider, so it is listed once to
			// get a single impulse.
			if(col.attachedRigidbody != null && !rigidBodies.Contains(col.attachedRigidbody))
				rigidBodies.Add(col.attachedRigidbody);
		}

		foreach(Rigidbody rb in rigidBodies)
		{
			rb.AddExplosionForce(explosionForce * multiplier, transform.position, explosionRadius, 1f * multiplier, ForceMode.Impulse);
		}
	}
}
