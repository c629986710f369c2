/*
 * Moves a short-lived object along the player's forward direction at 25 units per second, then
 * destroys it after two seconds.
 */
using UnityEngine;

public class Propeller : MonoBehaviour 
{
	private Transform myTransform;
	private Transform playerTransform;

	void Start () 
	{
	}
	
	/// <summary>
	/// Must be called before the first Update, which reads both cached transforms.
	/// </summary>
	public void Init(Transform pTransform)
	{
		myTransform = transform;
		myTransform.localScale = Vector3.one;
		playerTransform = pTransform;
		Destroy (this.gameObject, 2.0f);
	}

	void Update () 
	{
		myTransform.Translate(playerTransform.forward * Time.deltaTime * 25.0f);
	}
}
