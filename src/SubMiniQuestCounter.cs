/*
 * Counts SubMiniQuest components on this object and its children. When all have reported, it
 * completes the MiniQuest on the same object, and each one is unsubscribed after its first report.
 * With no sub mini quests the callback never runs, so nothing completes.
 */
using UnityEngine;

public class SubMiniQuestCounter : MonoBehaviour
{
	private SubMiniQuest[] subMiniQuests;

	private int totalSubMiniQuests;

	private int completedSubMiniQuests;

	private void Start()
	{
		subMiniQuests = gameObject.GetComponentsInChildren<SubMiniQuest>();
		for (int i = 0; i < subMiniQuests.Length; i++)
		{
			subMiniQuests[i].onSubMiniQuestComplete += MiniQuestComplete;
		}
		totalSubMiniQuests = subMiniQuests.Length;
	}

	private void MiniQuestComplete(SubMiniQuest subMiniQuest)
	{
		subMiniQuest.onSubMiniQuestComplete -= MiniQuestComplete;
		completedSubMiniQuests++;
		if (completedSubMiniQuests == totalSubMiniQuests)
		{
			GetComponent<MiniQuest>().CompleteMiniQuest();
		}
	}
}
