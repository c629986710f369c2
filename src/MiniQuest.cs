using UnityEngine;
using System;

/// <summary>
/// This class represents a mini quest within a quest
/// When the player reaches it the mini quest is completed,
/// its mini map item is removed and, if set, the object is destroyed
/// </summary>
public class MiniQuest : MonoBehaviour
{
	public Action<MiniQuest> onMiniQuestComplete;
	public Action<MiniQuest> onMiniQuestCompleteAtStart;
	
	public bool destroyOnComplete = false;
	public bool checkCompletionAtStart = false;
	public GameObject miniMapGraphicPrefab;
	public Sprite miniMapIcon;
	public AudioClip completionClip;
	
	private bool isQuestComplete=false;
	private bl_MiniMapItem mapItem;

	// these fields are assigned through Init
	private QuestType type=QuestType.start;
	private int storyNumber=0;
	private int questIndex=0;
	private int miniQuestIndex=0;
	/// <summary>
	/// Sets up this mini quest, creates its mini map item after a short delay
	/// and optionally checks whether it was already completed
	/// </summary>
	public void Init (GameObject miniMapGraphicPrefab, Sprite miniMapIcon, QuestType type, int storyNumber, int questIndex, int miniQuestIndex)
	{
		if (this.miniMapGraphicPrefab == null) 
		{
			this.miniMapGraphicPrefab = miniMapGraphicPrefab;
		}
		if (this.miniMapIcon == null)
		{
			this.miniMapIcon = miniMapIcon;
		}
		this.type = type;
		this.storyNumber = storyNumber;
		this.questIndex = questIndex;
		this.miniQuestIndex = miniQuestIndex;
		
		Invoke("CreateMiniMapItem", 0.25f);

		if (checkCompletionAtStart)
		{
			Invoke("CheckForQuestCompletionAtStart", 0.3f);
		}
	}
	
	public void CompleteMiniQuest()
	{
		if (!isQuestComplete)
		{
			DestroyMiniMapItem();
			
			isQuestComplete = true;
			Controller.CompleteMiniQuest (storyNumber, questIndex, miniQuestIndex);
			if (completionClip != null)
			{
				GameController.SharedController().soundManager.PlayCustomSound(completionClip);
			}
			if (onMiniQuestComplete != null)
			{
				onMiniQuestComplete(this);
			}
			
			if (destroyOnComplete)
			{
				Destroy(this.gameObject);
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		CheckForQuestCompletion (other.gameObject);
	}
	
	void OnCollisionEnter(Collision other)
	{
		CheckForQuestCompletion (other.gameObject);
	}
	
	void CheckForQuestCompletion(GameObject other)
	{
		if (other.transform.CompareTag("Player") && !isQuestComplete && type==QuestType.start)
		{
			CompleteMiniQuest ();
		}
	}

	void CheckForQuestCompletionAtStart()
	{
		if (Controller.IsMiniQuestComplete (storyNumber, questIndex, miniQuestIndex))
		{
			CompleteMiniQuest();
			if (onMiniQuestCompleteAtStart != null)
			{
				onMiniQuestCompleteAtStart(this);
			}
		}
	}

	void DestroyMiniMapItem()
	{
		if (mapItem != null)
		{
			mapItem.DestroyItem(true);
			Destroy(mapItem);
		}
	}

	void CreateMiniMapItem()
	{
		if (miniMapGraphicPrefab != null && miniMapIcon != null)
		{
			mapItem = this.gameObject.AddComponent<bl_MiniMapItem>();
			mapItem.GraphicPrefab = miniMapGraphicPrefab;
			mapItem.Icon = miniMapIcon;
			mapItem.Size = 10;
			mapItem.OffScreen = false;
			mapItem.isInteractable = false;
			mapItem.BorderOffScreen = 0.01f;
			mapItem.OffScreenSize = 10;
			mapItem.m_Effect = ItemEffect.None;
		}
	}

	public QuestType Type
	{
		get { return type;}
	}

}
