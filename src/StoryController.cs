/*
 * When enabled, fills three UI texts for the current story part. The part number comes from
 * Controller.GetStoryNumber, and the title and body come from two parallel 13-entry arrays. The
 * "CharacterName" placeholder is replaced with "Cat". GetStoryTitle gives other code the same
 * title lookup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StoryController : MonoBehaviour
{
	public Text titleText;

	public Text lowerTitleText;

	public Text bodyText;

	/// <summary>
	/// Indexed by story number minus one, so this array must keep the same order and length as
	/// storyBodies.
	/// </summary>
	private readonly string[] storyTitles = new string[13]
	{
		"Intro", "Grow Baby", "Craft Magic", "Mini Battle", "Rebuild Family", "Baby is Born", "Collect Crafting Items", "Battle with the Giants", "Defeat the Bosses", "Rescue Attempt",
		"Defeat the Giant Bosses", "Final Battle", "The Last Stand"
	};

	private readonly string[] storyBodies = new string[13]
	{
		"Hello young CharacterName, welcome to the world. Prepare yourself for an epic journey in this massive world of Rewdale. Interact with your kind, explore the area and fill your tummy.", "Eat, drink, explore the area and meet a Wizard.", "Locate Items to Craft Invincibility.", "Fight off 2 Giant Bears", "Rebuild your home and find your mate.", "Teach your baby to survive.", "Collect the remaining magic Items.", "Defeat the Giant Bears, Dragon and Ice Elemental.", "Defeat the Wolves and Spiders Bosses.", "Free your family.",
		"Defeat Giant Wolves and Spider Bosses.", "Well done!! You have made it to the final battle. The journey to get here has not been easy, but you make it. " +
		"Now, its time to bring back peace to the land. Defeat the bosses and win back your long lost family. " +
		"Hint : You will be wise to use your family members and magic spells.  Good luck!", "Defeat the Leader and bring prosperity to the land."
	};

	private void OnEnable()
	{
		// Story numbers start at 1, so part 1 reads index 0 of each array and shows "Part: 1".
		int storyNumber = Controller.GetStoryNumber();
		titleText.text = "Part: " + storyNumber;
		lowerTitleText.text = storyTitles[storyNumber - 1];
		bodyText.text = storyBodies[storyNumber - 1];
		// The substitution changes only the displayed text; the arrays still hold the placeholder
		// for the next time the component is enabled.
		if (lowerTitleText.text.Contains("CharacterName"))
		{
			lowerTitleText.text = lowerTitleText.text.Replace("CharacterName", "Cat");
		}
		if (bodyText.text.Contains("CharacterName"))
		{
			bodyText.text = bodyText.text.Replace("CharacterName", "Cat");
		}
	}

	public string GetStoryTitle(int storyNumber)
	{
		// Story numbers above 13 return an empty string instead of indexing past the end of the
		// array.
		if (storyNumber - 1 < storyTitles.Length)
		{
			return storyTitles[storyNumber - 1];
		}
		return string.Empty;
	}
}
