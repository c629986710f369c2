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
			bl_MiniMapItem bL_MiniMapItem = obj.AddComponent<bl_MiniMapItem>();
			bL_MiniMapItem.GraphicPrefab = miniMapGraphicPrefab;
			bL_MiniMapItem.Icon = miniMapIcon;
			bL_MiniMapItem.Size = 10f;
			bL_MiniMapItem.OffScreen = false;
			bL_MiniMapItem.isInteractable = false;
			bL_MiniMapItem.BorderOffScreen = 0.01f;
			bL_MiniMapItem.OffScreenSize = 10f;
			bL_MiniMapItem.m_Effect = ItemEffect.None;
		}
	}

	public void Init()
	{
		bool canCreateMiniMapItem = true;
		if (indicatorsTransforms.Length > 0)
		{
			canCreateMiniMapItem = false;
			for (int i = 0; i < indicatorsTransforms.Length; i++)
			{
				CreateMiniMapItem(indicatorsTransforms[i].gameObject);
			}
		}
		Init(externalStoryNumber, externalQuestIndex, canCreateMiniMapItem);
	}

	public void CompleteActionQuest()
	{
		DestroyMiniMapItems();
		CompleteQuest();
	}
}
