/// <summary>
/// Makes the base CompleteQuest callable from outside code so it can finish the quest.
/// </summary>
public class RunTimeQuest : Quest
{
	public void CompleteActionQuest()
	{
		CompleteQuest();
	}
}
