/*
 * If the saved ambush flag is set at Start, waits the game controller's mateAttackTimeInSeconds,
 * then calls its enemy generator and mate attack text.
 */
using UnityEngine;

public class AmbushController : MonoBehaviour
{
	void Start ()
	{
		if (Controller.IsAmbushEnabled ()) {
			ScheduleAmbush ();
		}
	}

	public void ScheduleAmbush ()
	{
		Invoke ("StartAmbush", GameController.SharedController ().mateAttackTimeInSeconds);
	}

	void StartAmbush ()
	{
		GameController.SharedController ().CallEnemyGenerator ();
		GameController.SharedController ().ShowMateAttackText ();
	}
}
