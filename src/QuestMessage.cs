/*
 * Shows a notification once, showDelay seconds after the component is enabled; the flag stops it
 * from showing again when the component is re-enabled.
 */
using UnityEngine;

public class QuestMessage : MonoBehaviour
{
	public string message;

	public float showDelay;

	public float messageDuration;

	private bool isMessageShown;

	private void OnEnable()
	{
		Invoke("ShowMessage", showDelay);
	}

	private void ShowMessage()
	{
		if (!isMessageShown)
		{
			isMessageShown = true;
			// messageDuration is divided by 0.25 and truncated, so a duration of 2 becomes 8.
			GameController.SharedController().ShowAchNotification(message, (int)(messageDuration / 0.25f));
		}
	}
}
