/*
 * Holds one player model's animator, attachment points, renderers and tattoo material index, which
 * PlayerModelSwitcher copies onto the player.
 */
using UnityEngine;

public class ModelDetails : MonoBehaviour {
	public Animator animator;
	public Transform throwHandTransform;
	public Transform faceTransform;
	public Transform pickupLocation;
	public Transform dropLocation;
	public Transform effectHitTarget;
	public Renderer[] modelRenderer;
	public int tatooMatIndex = 0;
}
