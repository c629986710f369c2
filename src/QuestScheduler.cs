/*
 * Drives quest progress in a scene. Awake initializes Controller and loads quest data; Start then
 * sets up the first incomplete quest. Each quest comes from a RunTimeQuest prefab in Resources, or
 * else from a SceneQuest already placed in the scene with matching identifiers. If neither exists,
 * the quest is treated as completed. Completion calls OnQuestComplete, which saves progress and
 * sets up the next quest, so quests chain until GetQuestNumberToSetup returns -1.
 */
using System;
using UnityEngine;

public class QuestScheduler : MonoBehaviour
{
	public QuestController questController;

	private void Awake()
	{
		// Order matters: Controller must be ready before quest data is read, and data must be
		// loaded before Start picks a quest.
		Controller.Init();
		questController.SetupQuestData();
		questController.Init();
	}

	private void Start()
	{
		SetupQuest(false);
	}

	private void SetupQuest(bool playSound)
	{
		int currentStoryNumber = questController.GetCurrentStoryNumber();
		int questNumberToSetup = questController.GetQuestNumberToSetup();
		if (questNumberToSetup > -1)
		{
			// Same naming as the title lookup: index 0 loads Quest_1.
			UnityEngine.Object questPrefab = Resources.Load("Stories/" + currentStoryNumber + "/Quest_" + (questNumberToSetup + 1), typeof(RunTimeQuest));
			if (questPrefab != null)
			{
				RunTimeQuest runTimeQuest = Instantiate(questPrefab) as RunTimeQuest;
				if (runTimeQuest.questTitle.Contains("CharacterName"))
				{
					runTimeQuest.questTitle = runTimeQuest.questTitle.Replace("CharacterName", "Cat");
				}
				if (runTimeQuest.questDescription.Contains("CharacterName"))
				{
					runTimeQuest.questDescription = runTimeQuest.questDescription.Replace("CharacterName", "Cat");
				}
				runTimeQuest.transform.localScale = Vector3.one;
				runTimeQuest.Init(currentStoryNumber, questNumberToSetup);
				runTimeQuest.onQuestComplete += OnQuestComplete;
				print("setup runtime quest");
				questController.UpdateQuestTitleOnGamePlay(playSound);
			}
			else
			{
				SceneQuest sceneQuest = GetSceneQuest(currentStoryNumber, questNumberToSetup);
				if (sceneQuest != null)
				{
					sceneQuest.enabled = true;
					sceneQuest.onQuestComplete += OnQuestComplete;
					print("setup scene quest");
					questController.UpdateQuestTitleOnGamePlay(playSound);
					// Records which story and quest the active scene quest belongs to.
					questController.sceneQuestStoryNumber = currentStoryNumber;
					questController.sceneQuestIndex = questNumberToSetup;
					sceneQuest.Init();
				}
				else
				{
					// A quest with neither prefab nor scene object counts as done, which
					// recursively sets up the following one.
					OnQuestComplete(currentStoryNumber, questNumberToSetup, null);
				}
			}
		}
		else if (currentStoryNumber == 14)
		{
			// In story 14 with nothing left, a plain Quest_1 GameObject is spawned without
			// completion tracking.
			UnityEngine.Object questPrefab = Resources.Load("Stories/" + currentStoryNumber + "/Quest_" + 1, typeof(GameObject));
			if (questPrefab != null)
			{
				GameObject questObject = Instantiate(questPrefab) as GameObject;
				questObject.transform.localScale = Vector3.one;
			}
		}
	}

	private void OnQuestComplete(int storyNumber, int questIndex, Quest quest)
	{
		if (quest != null)
		{
			quest.onQuestComplete -= OnQuestComplete;
		}
		bool isStoryComplete = questController.CompleteQuest(storyNumber, questIndex);
		GameController.SharedController().ShowAchNotification("Quest Complete!", 10);
		if (isStoryComplete)
		{
			GameController.SharedController().ShowTipText("Part " + storyNumber + " Complete!", 5f);
			GameController.SharedController().uiController.HideInstructionsText();
		}
		// Every completion immediately schedules the next quest, with its sound enabled.
		SetupQuest(true);
	}

	private SceneQuest GetSceneQuest(int storyNumber, int questIndex)
	{
		SceneQuest result = null;
		SceneQuest[] sceneQuests = FindObjectsOfType<SceneQuest>();
		for (int i = 0; i < sceneQuests.Length; i++)
		{
			if (sceneQuests[i] == null)
			{
				continue;
			}
			if (sceneQuests[i].externalStoryNumber == storyNumber && sceneQuests[i].externalQuestIndex == questIndex)
			{
				result = sceneQuests[i];
				break;
			}
		}
		return result;
	}
}
