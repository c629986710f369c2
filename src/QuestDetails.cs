/// <summary>
/// Holds a quest's title and details text, both set once by the constructor.
/// </summary>
public class QuestDetails
{
	public string questTitle;

	public string questDetails;

	public QuestDetails(string title, string details)
	{
		questTitle = title;
		questDetails = details;
	}
}
