/*
 * Strips this object's particle effect once the player touches it, by trigger or by collision.
 */
using UnityEngine;

public class EffectRemover : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		CheckForEffectRemover (other.gameObject.tag);
	}
	
	void OnCollisionEnter(Collision other)
	{
		CheckForEffectRemover (other.gameObject.tag);
	}

	void CheckForEffectRemover(string tag)
	{
		// Only the ParticleSystem component is destroyed; the GameObject itself stays.
		if (this.GetComponent<ParticleSystem>() && tag.Equals("Player"))
		{
			Destroy(this.GetComponent<ParticleSystem>());
		}
	}
}
