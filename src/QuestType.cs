/// <summary>
/// Two quest kinds: part 1's first two quests use Collider, its third start.
/// </summary>
public enum QuestType
{
	start,
	Collider
}
