/*
 * Reports completion by passing itself to any handlers on onSubMiniQuestComplete; if no handler is
 * attached, nothing happens.
 */
using System;
using UnityEngine;

public class SubMiniQuest : MonoBehaviour
{
	public Action<SubMiniQuest> onSubMiniQuestComplete;

	private void Start()
	{
	}

	public void CompleteSubMiniQuest()
	{
		if (onSubMiniQuestComplete != null)
		{
			onSubMiniQuestComplete(this);
		}
	}
}
