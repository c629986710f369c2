/*
 * CubBorned saves the cub flag, shows the cub object and then shows the family alert.
 */
using UnityEngine;

public class FamilyController : MonoBehaviour
{
	public FamilyMember[] familyMembers;
	public GameObject cub;

	public void CubBorned ()
	{
		Controller.SetCubBorned ();
		cub.SetActive (true);
		GameController.SharedController ().ShowFamilyAlert ();
	}
}
