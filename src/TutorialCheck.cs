/*
 * On enable, asks the tutorial controller to check the tutorial keyed by this object's name,
 * optionally pausing. This is skipped when no GameController exists.
 */
using UnityEngine;

public class TutorialCheck : MonoBehaviour
{
	public bool shouldPauseGame;

	private void OnEnable()
	{
		if (GameController.SharedController())
		{
			GameController.SharedController().tutorialController.CheckForTutorial(transform.name, shouldPauseGame);
		}
	}
}
