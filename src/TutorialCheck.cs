using UnityEngine;

public class TutorialCheck : MonoBehaviour
{
	public bool shouldPauseGame;

	private void OnEnable()
	{
		if ((bool)GameController.SharedController())
		{
			GameController.SharedController().tutorialController.CheckForTutorial(base.transform.name, shouldPauseGame);
		}
	}
}
