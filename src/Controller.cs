/*
 * Keeps the saved game in PlayerPrefs under string keys: currency and total points earned,
 * quality, story part, quest, mini-quest, task and mini-task flags, the ambush and cub flags, and
 * a defeat count for each enemy kind. The static fields hold state for the current run only and
 * are never written to the prefs. Flags are written as 1, and all but RemoveAds are read back with
 * HasKey, so any stored value counts as set and only deleting the key clears one.
 */
using UnityEngine;

/// <summary>
/// The saved game: everything that lasts between scenes and sessions is kept in PlayerPrefs
/// </summary>
public static class Controller
{
	public static bool isProVersion;
	public static bool shouldSwitchToUpgrades;
	public static int adventureNumber = 1;
	public static int cutSceneStoryNumber;
	public static Constants.GameType gameType;

	const int kPointsPerLevel = 5000;

	public static void Init ()
	{
		// Read once here, so a PurchaseRemoveAds later in the run leaves isProVersion unchanged
		// until Init runs again.
		isProVersion = IsRemoveAdsPurchased ();
	}

	public static Constants.Quality GetQuality ()
	{
		// A missing key reads as 0, which is kQualityHigh, so a new save starts at high quality.
		return (Constants.Quality)PlayerPrefs.GetInt ("Quality");
	}

	public static void SetQuality (Constants.Quality quality)
	{
		PlayerPrefs.SetInt ("Quality", (int)quality);
	}

	public static int GetLevel ()
	{
		// Integer division: 0 to 4999 points is level 1, 5000 is level 2, and 12000 is level 3.
		return 1 + PlayerPrefs.GetInt ("PointsEarned") / kPointsPerLevel;
	}

	public static int GetCurrency ()
	{
		return PlayerPrefs.GetInt ("Currency");
	}

	public static void UpdateCurrency (int val)
	{
		PlayerPrefs.SetInt ("Currency", GetCurrency () + val);
		// Only gains are added to PointsEarned, so spending lowers the currency but never the
		// level.
		if (val > 0) {
			PlayerPrefs.SetInt ("PointsEarned", PlayerPrefs.GetInt ("PointsEarned") + val);
		}
	}

	public static Constants.GameType GetGameType ()
	{
		return gameType;
	}

	public static void PurchaseRemoveAds ()
	{
		PlayerPrefs.SetInt ("RemoveAds", 1);
	}

	public static bool IsRemoveAdsPurchased ()
	{
		return PlayerPrefs.GetInt ("RemoveAds") == 1;
	}

	public static void UnlockAdventure (int number)
	{
		PlayerPrefs.SetInt ("AdventureUnlocked_" + number, 1);
	}

	public static void SetAventureStars (int number, int stars)
	{
		PlayerPrefs.SetInt ("AdventureStars_" + number, stars);
	}

	public static void CompleteQuest (int storyNumber, int questIndex)
	{
		PlayerPrefs.SetInt ("Quest_" + storyNumber + "_" + questIndex, 1);
	}

	public static bool IsQuestComplete (int storyNumber, int questIndex)
	{
		return PlayerPrefs.HasKey ("Quest_" + storyNumber + "_" + questIndex);
	}

	public static void CompleteMiniQuest (int storyNumber, int questIndex, int miniQuestIndex)
	{
		PlayerPrefs.SetInt ("MiniQuest_" + storyNumber + "_" + questIndex + "_" + miniQuestIndex, 1);
	}

	public static bool IsMiniQuestComplete (int storyNumber, int questIndex, int miniQuestIndex)
	{
		return PlayerPrefs.HasKey ("MiniQuest_" + storyNumber + "_" + questIndex + "_" + miniQuestIndex);
	}

	public static void CompleteTask (int taskNumber)
	{
		PlayerPrefs.SetInt ("Task_" + taskNumber, 1);
	}

	public static bool IsTaskCompleted (int taskNumber)
	{
		return PlayerPrefs.HasKey ("Task_" + taskNumber);
	}

	public static void CompleteMiniTask (int taskNumber, int miniTaskNumber)
	{
		PlayerPrefs.SetInt ("MiniTask_" + taskNumber + "_" + miniTaskNumber, 1);
	}

	public static bool IsMiniTaskCompleted (int taskNumber, int miniTaskNumber)
	{
		return PlayerPrefs.HasKey ("MiniTask_" + taskNumber + "_" + miniTaskNumber);
	}

	public static int GetStoryNumber ()
	{
		// A new save starts at story part 1, and UpdateStoryNumber adds one on each call.
		return PlayerPrefs.GetInt ("StoryNumber", 1);
	}

	public static void UpdateStoryNumber ()
	{
		PlayerPrefs.SetInt ("StoryNumber", GetStoryNumber () + 1);
	}

	// the first two parts are played as the young cat
	public static bool IsChildStoryNumber (int storyNumber)
	{
		return storyNumber <= 2;
	}

	public static bool IsSpawnPointUnlocked (int spawnPointNumber)
	{
		// A spawn point opens once the story has passed its number. At part 3, points numbered
		// below 3 are unlocked, and on a new save no point numbered 1 or higher is.
		return spawnPointNumber < GetStoryNumber ();
	}

	public static bool IsCubBorned ()
	{
		return PlayerPrefs.HasKey ("CubBorned");
	}

	public static void SetCubBorned ()
	{
		PlayerPrefs.SetInt ("CubBorned", 1);
	}

	public static void EnableAmbush ()
	{
		PlayerPrefs.SetInt ("Ambush", 1);
	}

	public static bool IsAmbushEnabled ()
	{
		return PlayerPrefs.HasKey ("Ambush");
	}

	public static void BossDefeated (Constants.EnemyType type)
	{
		// The key uses the enum's name, such as Defeated_kEnemyBoss, so each kind keeps its own
		// count, which goes up by one per call.
		PlayerPrefs.SetInt ("Defeated_" + type, GetDefeatedBosses (type) + 1);
	}

	static int GetDefeatedBosses (Constants.EnemyType type)
	{
		return PlayerPrefs.GetInt ("Defeated_" + type);
	}

	public static bool AreAllBossesDefeated ()
	{
		// Uses at least rather than equal because the counts have no cap, so extra defeats still
		// pass.
		return GetDefeatedBosses (Constants.EnemyType.kEnemyBoss) >= Constants.kTotalBosses;
	}

	public static bool AreAllSuperBossesDefeated ()
	{
		return GetDefeatedBosses (Constants.EnemyType.kEnemySuperBoss) >= Constants.kTotalSuperBosses;
	}

	public static bool AreAllEnemyClansDefeated ()
	{
		return GetDefeatedBosses (Constants.EnemyType.kEnemyClan) >= Constants.kTotalEnemyClans;
	}

	// brings back a random number of each kind's defeated bosses
	public static void AddRandomBosses ()
	{
		foreach (Constants.EnemyType type in new[] { Constants.EnemyType.kEnemyBoss, Constants.EnemyType.kEnemySuperBoss, Constants.EnemyType.kEnemyClan }) {
			// Integer Random.Range leaves out the upper bound, so a count of 3 becomes 0, 1 or 2,
			// and a count of 0 stays 0.
			PlayerPrefs.SetInt ("Defeated_" + type, Random.Range (0, GetDefeatedBosses (type)));
		}
	}
}
