/*
 * Sends the named analytics event the first time the RunTimeQuest on the same object reports quest
 * completion.
 */
using UnityEngine;

public class LogEvent : MonoBehaviour {
	public string eventName;

	void Start()
	{
		if (this.GetComponent<RunTimeQuest>())	
		{
			this.GetComponent<RunTimeQuest>().onQuestComplete += Log;
		}
	}

	void OnDestroy()
	{
		if (this.GetComponent<RunTimeQuest>())	
		{
			this.GetComponent<RunTimeQuest>().onQuestComplete -= Log;
		}
	}
	
	void Log (int storyNumber, int questIndex, Quest quest) 
	{
		// Unsubscribing before logging makes the event fire once, even if completion is reported
		// again.
		this.GetComponent<RunTimeQuest>().onQuestComplete -= Log;
		KTFlurry.Instance.LogEvent (eventName);
	}
}
