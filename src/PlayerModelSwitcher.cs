/*
 * During Awake, keeps either the child or the adult model, destroys the other and points the
 * KTPlayer on this object at the kept model's transforms and renderers.
 */
using UnityEngine;

public class PlayerModelSwitcher : MonoBehaviour 
{
	public ModelDetails childModel;
	public ModelDetails adultModel;

	void Awake () 
	{
		ModelDetails model = childModel;
		int storyNumber = Controller.GetStoryNumber ();
		// Story 6 uses the child model as well as every child story number.
		if (Controller.IsChildStoryNumber (storyNumber) || storyNumber == 6) 
		{
			Destroy(adultModel.gameObject);
		} 
		else 
		{
			model = adultModel;
			Destroy(childModel.gameObject);
		}
		KTPlayer player = GetComponent<KTPlayer> ();
		player.model = model.gameObject;
		player.throwHandTransform = model.throwHandTransform;
		player.faceTransform = model.faceTransform;
		player.foodPickupLocation = model.pickupLocation;
		player.foodDropLocation = model.dropLocation;
		// effectHitTarget must be assigned on the kept model, or this line throws.
		player.effectHitTarget = model.effectHitTarget.gameObject;
		// Copying into a new array keeps the player's list apart from the ModelDetails array.
		player.myRenderer = new Renderer[model.modelRenderer.Length];
		for (int i = 0; i < model.modelRenderer.Length; i++)
		{
			player.myRenderer[i] = model.modelRenderer[i];
		}
		player.tatooMatIndex = model.tatooMatIndex;
	}
}
