/*
 * ResetCamera snaps the camera to the target's position plus the fixed offset.
 */
using UnityEngine;

public class KTCamera : MonoBehaviour
{
	public Transform target;
	public Vector3 offset;

	public void ResetCamera ()
	{
		transform.position = target.position + offset;
	}
}
