/*
 * One row in the quest list. It shows the title with the "CharacterName" placeholder replaced, and
 * a locked toggle that reflects saved completion. When clicked, it passes its story number and
 * quest index to OnSelectAction and plays a click sound.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class QuestSlot : MonoBehaviour
{
	public Action<int, int> OnSelectAction;

	public Text questTitle;

	public Toggle questToggle;

	public void Init(string title, int questIndex, int storyNumber)
	{
		if (title.Contains("CharacterName"))
		{
			title = title.Replace("CharacterName", "Cat");
		}
		questTitle.text = title;
		questToggle.isOn = Controller.IsQuestComplete(storyNumber, questIndex);
		questToggle.interactable = false;
		// The listener captures storyNumber and questIndex; each Init call adds another listener
		// to the same button.
		GetComponent<Button>().onClick.AddListener(delegate
		{
			if (OnSelectAction != null)
			{
				OnSelectAction(storyNumber, questIndex);
			}
			if (GameController.SharedController())
			{
				GameController.SharedController().soundManager.PlayButtonClickSound();
			}
		});
	}
}
