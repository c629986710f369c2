/*
 * A quest placed in the scene ahead of time and matched by externalStoryNumber and
 * externalQuestIndex. On Awake it removes itself if already saved as complete; otherwise it stays
 * disabled until the scheduler enables it and calls Init. Minimap icons go on the indicator
 * transforms instead of the quest object. They are removed when the component is destroyed or
 * finished through CompleteActionQuest.
 */
using System;
using UnityEngine;

public class SceneQuest : Quest
{
	public int externalStoryNumber;

	public int externalQuestIndex;

	public Transform[] indicatorsTransforms;

	private void Awake()
	{
		if (Controller.IsQuestComplete(externalStoryNumber, externalQuestIndex))
		{
			// Only this component is destroyed, not its GameObject.
			Destroy(this);
		}
		else
		{
			enabled = false;
		}
	}

	private void OnDestroy()
	{
		DestroyMiniMapItems();
	}

	private void DestroyMiniMapItems()
	{
		if (indicatorsTransforms.Length <= 0)
		{
			return;
		}
		for (int i = 0; i < indicatorsTransforms.Length; i++)
		{
			if (indicatorsTransforms[i].GetComponent<bl_MiniMapItem>())
			{
				indicatorsTransforms[i].GetComponent<bl_MiniMapItem>().DestroyItem(true);
				Destroy(indicatorsTransforms[i].GetComponent<bl_MiniMapItem>());
			}
		}
	}

	private void CreateMiniMapItem(GameObject obj)
	{
		if (miniMapGraphicPrefab != null && miniMapIcon != null)
		{
			bl_MiniMapItem mapItem = obj.AddComponent<bl_MiniMapItem>();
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

	public void Init()
	{
		bool canCreateMiniMapItem = true;
		// With indicators present, the quest's own icon is suppressed by passing false to the base
		// Init.
		if (indicatorsTransforms.Length > 0)
		{
			canCreateMiniMapItem = false;
			for (int i = 0; i < indicatorsTransforms.Length; i++)
			{
				CreateMiniMapItem(indicatorsTransforms[i].gameObject);
			}
		}
		// Calls the base Quest.Init with the external identifiers.
		Init(externalStoryNumber, externalQuestIndex, canCreateMiniMapItem);
	}

	public void CompleteActionQuest()
	{
		DestroyMiniMapItems();
		CompleteQuest();
	}
}
