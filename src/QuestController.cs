/*
 * Holds title and description data for the current story's quests and decides which quest is next.
 * SetupQuestData loads every Quest asset under Resources "Stories/<story>", and
 * GetQuestNumberToSetup returns the first index not yet saved as complete. CompleteQuest saves
 * progress and can enable an ambush. On the story's last quest it advances the story and fades
 * into the cutscene scene. When enabled, it builds a QuestSlot per quest and shows the selected
 * quest's text, replacing the "CharacterName" placeholder with "Cat". OnEnable reads
 * questDetails.Length, so SetupQuestData must have run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class QuestController : MonoBehaviour
{
	public StoryController storyController;

	public Text headerText;

	public Text questTitleText;

	public Text questDetailText;

	public RectTransform slotsParent;

	public QuestSlot slotPrefab;

	/// <summary>
	/// The story and quest pair whose completion turns on and schedules the ambush.
	/// </summary>
	public int ambushEnableStoryNumber;

	public int ambushEnableQuestIndex;

	[HideInInspector]
	public int sceneQuestStoryNumber;

	[HideInInspector]
	public int sceneQuestIndex;

	private QuestDetails[] questDetails;

	private void OnEnable()
	{
		int storyNumber = Controller.GetStoryNumber();
		for (int i = 0; i < questDetails.Length; i++)
		{
			QuestSlot questSlot = Instantiate(slotPrefab);
			// After parenting under the UI list, scale and z are reset so the slot lays out at the
			// canvas scale.
			questSlot.transform.parent = slotsParent;
			questSlot.transform.localScale = Vector3.one;
			questSlot.transform.localPosition = new Vector3(questSlot.transform.localPosition.x, questSlot.transform.localPosition.y, 0f);
			questSlot.Init(questDetails[i].questTitle, i, storyNumber);
			questSlot.OnSelectAction += OnSelectQuestSlot;
		}
		headerText.text = storyController.GetStoryTitle(storyNumber);
		// The first quest's text is shown by default.
		OnSelectQuestSlot(storyNumber, 0);
	}

	private void OnDisable()
	{
		// Slots are unsubscribed and gathered, then destroyed after enumeration ends.
		List<GameObject> list = new List<GameObject>();
		foreach (Transform item in slotsParent)
		{
			list.Add(item.gameObject);
			item.GetComponent<QuestSlot>().OnSelectAction -= OnSelectQuestSlot;
		}
		list.ForEach(delegate(GameObject child)
		{
			Destroy(child);
		});
	}

	private string GetQuestString()
	{
		string text = string.Empty;
		int currentStoryNumber = GetCurrentStoryNumber();
		int questNumberToSetup = GetQuestNumberToSetup();
		// Quest indices are zero-based but resource names start at 1: index 2 loads
		// "Stories/<story>/Quest_3". A -1 result becomes 0 here.
		questNumberToSetup++;
		string path = "Stories/" + currentStoryNumber + "/Quest_" + questNumberToSetup;
		Quest quest = Resources.Load(path, typeof(Quest)) as Quest;
		if (quest != null)
		{
			if (quest.questTitle.Contains("CharacterName"))
			{
				quest.questTitle = quest.questTitle.Replace("CharacterName", "Cat");
			}
			if (quest.questDescription.Contains("CharacterName"))
			{
				quest.questDescription = quest.questDescription.Replace("CharacterName", "Cat");
			}
			// The result stays empty when no prefab loads, and UpdateQuestTitleOnGamePlay then
			// skips the new-quest sound.
			text = "Quest " + questNumberToSetup + ": " + quest.questTitle;
		}
		return text;
	}

	private void OnSelectQuestSlot(int storyNumber, int questIndex)
	{
		// questDetails becomes null after the story's last quest, and the index may exceed the
		// list, so both are checked.
		if (questDetails != null && questDetails.Length > questIndex)
		{
			QuestDetails questDetails = this.questDetails[questIndex];
			if (questDetails.questTitle.Contains("CharacterName"))
			{
				questDetails.questTitle = questDetails.questTitle.Replace("CharacterName", "Cat");
			}
			if (questDetails.questDetails.Contains("CharacterName"))
			{
				questDetails.questDetails = questDetails.questDetails.Replace("CharacterName", "Cat");
			}
			questTitleText.text = questDetails.questTitle;
			questDetailText.text = questDetails.questDetails;
		}
	}

	private void SetupStoryEndGeneralItems()
	{
		// Shared ending sequence: hides game UI, swaps the player camera for the spline camera
		// path and starts a fade. Each caller then sets OnFadeInComplete.
		GameController.SharedController().uiController.DisableGameUI();
		Camera.main.GetComponent<KTCamera>().enabled = false;
		GameController.SharedController().player.Howl(false);
		GameController.SharedController().StopJoystickMovement();
		Camera.main.GetComponent<SWS.splineMove>().StartMove();
		Camera.main.GetComponent<SWS.splineMove>().pathContainer.enabled = true;
		Camera.main.GetComponent<CameraLookAt>().enabled = true;
		GameController.SharedController().fadeInfadeOut.FadeIn();
	}

	private void SetupStory1End()
	{
		SetupStoryEndGeneralItems();
		// When the fade finishes, the player returns home and the normal camera is restored and
		// reset.
		GameController.SharedController().fadeInfadeOut.OnFadeInComplete = delegate
		{
			GameController.SharedController().player.MovePlayerToHomePosition();
			GameController.SharedController().player.StopHowling(true);
			Camera.main.GetComponent<SWS.splineMove>().Stop();
			Camera.main.GetComponent<SWS.splineMove>().pathContainer.enabled = false;
			Camera.main.GetComponent<CameraLookAt>().enabled = false;
			Camera.main.GetComponent<KTCamera>().enabled = true;
			Camera.main.GetComponent<KTCamera>().ResetCamera();
		};
	}

	private void SetupStoryEnd(int storyNumber, bool isDirector)
	{
		// A finished story leads into the next story's cutscene; story 3 leads to cutscene 4.
		SetupCutScene(storyNumber + 1, isDirector);
	}

	private void SetupCutScene(int nextStoryNumber, bool isDirector)
	{
		SetupStoryEndGeneralItems();
		GameController.SharedController().fadeInfadeOut.OnFadeInComplete = delegate
		{
			// The next story number is stored in Controller before the cutscene scene loads.
			Controller.cutSceneStoryNumber = nextStoryNumber;
			SceneManager.LoadScene("Cutscenes Wolves");
		};
	}

	private void SetupStoryEnd()
	{
		SetupStoryEndGeneralItems();
		GameController.SharedController().fadeInfadeOut.OnFadeInComplete = delegate
		{
			// Reloads the active scene once the fade completes.
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		};
	}

	public void Init()
	{
		// Delayed 0.25 s before checking.
		Invoke("CheckForCubBorn", 0.25f);
	}

	private void CheckForCubBorn()
	{
		int currentStoryNumber = GetCurrentStoryNumber();
		// In story 6 the cub birth runs once, unless Controller already reports it.
		if (currentStoryNumber == 6 && !Controller.IsCubBorned())
		{
			GameController.SharedController().familyController.CubBorned();
		}
	}

	public int GetCurrentStoryNumber()
	{
		return Controller.GetStoryNumber();
	}

	public int GetQuestNumberToSetup()
	{
		int storyNumber = Controller.GetStoryNumber();
		// Stays -1 when every quest is complete or no data is loaded.
		int result = -1;
		if (questDetails != null)
		{
			for (int i = 0; i < questDetails.Length; i++)
			{
				if (!Controller.IsQuestComplete(storyNumber, i))
				{
					result = i;
					break;
				}
			}
		}
		return result;
	}

	public void SetupQuestData()
	{
		int storyNumber = Controller.GetStoryNumber();
		string path = "Stories/" + storyNumber;
		Quest[] quests = Resources.LoadAll<Quest>(path);
		questDetails = new QuestDetails[quests.Length];
		for (int i = 0; i < questDetails.Length; i++)
		{
			questDetails[i] = new QuestDetails(quests[i].questTitle, quests[i].questDescription);
		}
	}

	public bool CompleteQuest(int storyNumber, int questIndex)
	{
		Controller.CompleteQuest(storyNumber, questIndex);
		if (storyNumber == ambushEnableStoryNumber && questIndex == ambushEnableQuestIndex)
		{
			Controller.EnableAmbush();
			GameController.SharedController().amubshController.ScheduleAmbush();
		}
		// The quest is the story's last one when index + 1 equals the count: with 5 quests, index
		// 4. questDetails is cleared, so later lookups return -1 until data is loaded again.
		if (questDetails.Length == questIndex + 1)
		{
			Controller.UpdateStoryNumber();
			questDetails = null;
			GameController.SharedController().soundManager.PlayStoryPart1CompleteSound();
			KTFlurry.Instance.LogEvent("Part " + storyNumber + " Completed");
			SetupStoryEnd(storyNumber, true);
			// Story 14 additionally adds random bosses.
			if (storyNumber == 14)
			{
				Controller.AddRandomBosses();
			}
			return true;
		}
		GameController.SharedController().soundManager.PlayQuestSound();
		return false;
	}

	public void UpdateQuestTitleOnGamePlay(bool playSound)
	{
		string questString = GetQuestString();
		if (playSound && !string.IsNullOrEmpty(questString))
		{
			// The new-quest sound is delayed 2.5 s and plays only when a title exists.
			Invoke("PlayNewQuestSound", 2.5f);
		}
		GameController.SharedController().uiController.UpdateQuestTitle(questString);
	}

	private void PlayNewQuestSound()
	{
		GameController.SharedController().soundManager.PlayNewQuestSound();
	}
}
