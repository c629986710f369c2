/*
 * Switches this object and its children between ragdoll physics and kinematic bodies with disabled
 * colliders.
 */
using UnityEngine;

public class RagdollSwitcher : MonoBehaviour {
	void Start () {
	
	}

	public void EnableRagdoll(bool enable)
	{
		// Includes components on this object itself but skips inactive children.
		Rigidbody[] rbsStart = this.gameObject.GetComponentsInChildren<Rigidbody>();
		Collider[] colsStart = this.gameObject.GetComponentsInChildren<Collider>();

		for (int i = 0; i < colsStart.Length; i++)
		{
			colsStart[i].enabled = enable;
		}	
		
		for (int i = 0; i < rbsStart.Length; i++)
		{
			rbsStart[i].isKinematic = !enable;
		}
	}
}
