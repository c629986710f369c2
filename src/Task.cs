/*
 * A task finished by player contact, counted on trigger or collision depending on whether
 * mainObject's collider is a trigger. A miniTaskNumber of -1 marks a single task. Otherwise the
 * contact saves one mini task, and the whole task completes once mini tasks 1 through maxMiniTasks
 * are all saved. Completion adds rewardValue currency, shows taskText and removes the minimap
 * icon. Start hides work already saved as done.
 */
using System;
using UnityEngine;

public class Task : MonoBehaviour
{
	public GameObject particleEffect;

	public GameObject mainObject;

	public int taskNumber;

	public int miniTaskNumber;

	public string taskText;

	public AudioClip taskClip;

	public bool hideGameObjectOnCompletion;

	private bool isTriggered;

	public int maxMiniTasks = 4;

	public int rewardValue = 1000;

	public bool canPlaySound = true;

	private void Start()
	{
		if (mainObject == null)
		{
			mainObject = gameObject;
		}
		// A mesh collider, or no supported collider, leaves isTriggered false, so only collisions
		// count.
		if (mainObject.GetComponent<BoxCollider>())
		{
			isTriggered = mainObject.GetComponent<BoxCollider>().isTrigger;
		}
		else if (mainObject.GetComponent<SphereCollider>())
		{
			isTriggered = mainObject.GetComponent<SphereCollider>().isTrigger;
		}
		else if (mainObject.GetComponent<MeshCollider>())
		{
			isTriggered = false;
		}
		if (miniTaskNumber == -1 && Controller.IsTaskCompleted(taskNumber))
		{
			particleEffect.gameObject.SetActive(false);
			HideMapIcon();
			if (hideGameObjectOnCompletion)
			{
				gameObject.SetActive(false);
			}
			GetComponent<Task>().enabled = false;
		}
		else if (Controller.IsMiniTaskCompleted(taskNumber, miniTaskNumber))
		{
			particleEffect.gameObject.SetActive(false);
			mainObject.SetActive(false);
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		if (isTriggered)
		{
			CheckCompletionTask(other.tag);
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		if (!isTriggered)
		{
			CheckCompletionTask(other.transform.tag);
		}
	}

	private void CompleteTask()
	{
		Controller.CompleteTask(taskNumber);
		GameController.SharedController().ShowTaskText(taskText);
		Controller.UpdateCurrency(rewardValue);
		GameController.SharedController().UpdateData(rewardValue, Constants.EnemyType.kEnemyNone, Constants.ExtraType.kExtraNone);
		GetComponent<Task>().enabled = false;
		HideMapIcon();
		if (hideGameObjectOnCompletion && GetComponent<BoxCollider>())
		{
			GetComponent<BoxCollider>().enabled = false;
		}
	}

	private void HideMapIcon()
	{
		if (GetComponent<bl_MiniMapItem>())
		{
			GetComponent<bl_MiniMapItem>().DestroyItem(true);
			Destroy(GetComponent<bl_MiniMapItem>());
		}
	}

	private void CheckCompletionTask(string tag)
	{
		if (!tag.Equals("Player"))
		{
			return;
		}
		// Particles are turned off on any player touch, even when the task is already done.
		particleEffect.gameObject.SetActive(false);
		if (miniTaskNumber == -1)
		{
			if (!Controller.IsTaskCompleted(taskNumber))
			{
				if (canPlaySound)
				{
					GameController.SharedController().soundManager.PlayTaskSound(taskClip);
				}
				CompleteTask();
			}
			return;
		}
		if (Controller.IsMiniTaskCompleted(taskNumber, miniTaskNumber))
		{
			return;
		}
		Controller.CompleteMiniTask(taskNumber, miniTaskNumber);
		if (hideGameObjectOnCompletion && GetComponent<BoxCollider>())
		{
			GetComponent<BoxCollider>().enabled = false;
		}
		bool allMiniTasksCompleted = true;
		// Mini tasks are numbered from 1: with maxMiniTasks 4, touching the last of 1 to 4
		// completes the task. A mini task numbered 0 is never checked.
		for (int i = 1; i <= maxMiniTasks; i++)
		{
			if (!Controller.IsMiniTaskCompleted(taskNumber, i))
			{
				allMiniTasksCompleted = false;
				break;
			}
		}
		if (allMiniTasksCompleted)
		{
			if (canPlaySound)
			{
				GameController.SharedController().soundManager.PlayTaskSound(taskClip);
			}
			CompleteTask();
		}
	}

	public void Activate()
	{
		// Re-shows the object only while the task is unfinished.
		if (!Controller.IsTaskCompleted(taskNumber))
		{
			gameObject.SetActive(true);
		}
	}
}
