/*
 * Holds the material that KTPlayer.UpdateMaterial puts on the player's renderers.
 */
using UnityEngine;

public class CharacterEditor : MonoBehaviour
{
	public Material selectedMaterial;
}
