/*
 * Tracks one quest and completes it either when the player touches it (Collider type) or when its
 * mini quests report completion. Init must run first: it stores the story and quest identifiers,
 * then either subscribes to every mini quest or, when there are none, schedules a minimap icon for
 * the quest itself. On completion it fires onQuestComplete once with the story number, quest index
 * and itself. It then moves its children up to its own parent so they outlive it, and destroys its
 * GameObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Quest : MonoBehaviour
{
	public Action<int, int, Quest> onQuestComplete;

	public Action on1LessMiniQuestComplete;

	public string questTitle;

	public string questDescription;

	public MiniQuest[] miniQuests;

	public GameObject miniMapGraphicPrefab;

	public Sprite miniMapIcon;

	public QuestType type;

	public bool singleMiniQuestComplete;

	public bool destroyRemainingQuestItems;

	private int storyNumber;

	private int questIndex;

	private int maxMiniQuests;

	private int completedMiniQuests;

	private bool isQuestComplete;

	private bl_MiniMapItem mapItem;

	public void Init(int storyNumber, int questIndex, bool canCreateMiniMapItem = true)
	{
		this.storyNumber = storyNumber;
		this.questIndex = questIndex;
		// A quest with no mini quests gets its own minimap icon after a 0.25 s delay. When icon
		// creation is refused, the else branch still runs with an empty array, so maxMiniQuests
		// stays 0.
		if (miniQuests.Length == 0 && canCreateMiniMapItem)
		{
			Invoke("CreateMiniMapItem", 0.25f);
		}
		else
		{
			maxMiniQuests = miniQuests.Length;
			for (int i = 0; i < miniQuests.Length; i++)
			{
				miniQuests[i].Init(miniMapGraphicPrefab, miniMapIcon, type, storyNumber, questIndex, i);
				miniQuests[i].onMiniQuestComplete += OnMiniQuestComplete;
			}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		CheckForQuestCompletion(other.gameObject);
	}

	private void OnCollisionEnter(Collision other)
	{
		CheckForQuestCompletion(other.gameObject);
	}

	private void CheckForQuestCompletion(GameObject other)
	{
		// Only Collider-type quests finish by touch; other types finish through their mini quests.
		if (other.transform.CompareTag("Player") && !isQuestComplete && type == QuestType.Collider)
		{
			CompleteQuest();
		}
	}

	protected void CompleteQuest()
	{
		// The flag makes completion idempotent, so a second trigger or mini quest event cannot
		// fire onQuestComplete again.
		if (!isQuestComplete)
		{
			DestroyMiniMapItem();
			isQuestComplete = true;
			if (onQuestComplete != null)
			{
				onQuestComplete(storyNumber, questIndex, this);
			}
			// Children are detached last-first because each SetParent lowers childCount; otherwise
			// Destroy would take them with the quest.
			while (transform.childCount > 0)
			{
				transform.GetChild(transform.childCount - 1).SetParent(transform.parent);
			}
			Destroy(gameObject);
		}
	}

	private void OnMiniQuestComplete(MiniQuest miniQuest)
	{
		// Unsubscribing means a mini quest that reports twice is counted only once.
		miniQuest.onMiniQuestComplete -= OnMiniQuestComplete;
		completedMiniQuests++;
		// With 3 mini quests, the third completion finishes the quest. With
		// singleMiniQuestComplete, the first one does. Otherwise the second fires
		// on1LessMiniQuestComplete (2 == 3 - 1).
		if (completedMiniQuests == maxMiniQuests)
		{
			CompleteQuest();
		}
		else if (singleMiniQuestComplete)
		{
			if (destroyRemainingQuestItems)
			{
				// Children are gathered first and destroyed after the loop, and their minimap
				// items are removed before the objects go.
				List<GameObject> list = new List<GameObject>();
				foreach (Transform item in transform)
				{
					list.Add(item.gameObject);
					if (item.gameObject.GetComponent<bl_MiniMapItem>())
					{
						item.gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
						Destroy(item.gameObject.GetComponent<bl_MiniMapItem>());
					}
				}
				list.ForEach(delegate(GameObject child)
				{
					Destroy(child);
				});
			}
			CompleteQuest();
		}
		else if (completedMiniQuests == maxMiniQuests - 1 && on1LessMiniQuestComplete != null)
		{
			on1LessMiniQuestComplete();
		}
	}

	private void DestroyMiniMapItem()
	{
		if (mapItem != null)
		{
			mapItem.DestroyItem(true);
			Destroy(mapItem);
		}
	}

	private void CreateMiniMapItem()
	{
		if (miniMapGraphicPrefab != null && miniMapIcon != null)
		{
			mapItem = gameObject.AddComponent<bl_MiniMapItem>();
			mapItem.GraphicPrefab = miniMapGraphicPrefab;
			mapItem.Icon = miniMapIcon;
			mapItem.Size = 10f;
			mapItem.OffScreen = false;
			mapItem.isInteractable = false;
			mapItem.BorderOffScreen = 0.01f;
			mapItem.OffScreenSize = 10f;
			mapItem.m_Effect = ItemEffect.None;
		}
	}
}
