/*
 * Replays every child particle system as a burst of 15 particles, scaled by multiplier.
 */
using UnityEngine;

public class ParticleSystemMultiplier : MonoBehaviour {

	public float multiplier = 0.3f;


	public void Explode()
	{
		ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();

		foreach(ParticleSystem system in systems)
		{
			system.startSize *= multiplier;
			system.startSpeed *= multiplier;
			// Lifetime shrinks only halfway toward the multiplier: 0.3 gives a factor of 0.65.
			system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
			system.Clear();
			system.Emit(15);
		}
	}
}
