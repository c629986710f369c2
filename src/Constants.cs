/// <summary>
/// Shared totals and enums. The boss totals are what Controller's all-defeated checks compare saved
/// counts against. Quality is saved by its number and EnemyType by its name inside PlayerPrefs
/// keys, so reordering or renaming those values changes what existing saves read back.
/// </summary>
public class Constants
{
	public const int kTotalBosses = 3;
	public const int kTotalSuperBosses = 2;
	public const int kTotalEnemyClans = 2;

	public enum GameState
	{
		kGameStateNotStarted,
		kGameStateStarted,
		kGameStatePaused,
		kGameStateEnded
	}

	public enum GameType
	{
		kGameTypeStory,
		kGameTypeAdventures,
		kGameTypeBattles
	}

	public enum EnemyType
	{
		kEnemyNone,
		kEnemyBoss,
		kEnemySuperBoss,
		kEnemyClan
	}

	public enum ExtraType
	{
		kExtraNone
	}

	public enum Quality
	{
		kQualityHigh = 0,
		kQualityMedium,
		kQualityLow
	}

	public enum HelpState
	{
		kHelpOn,
		kHelpNoEnemy,
		kHelpNoFamily
	}

	public enum PlayerState
	{
		kPlayerIdle,
		kPlayerRunning,
		kPlayerHowling,
		kPlayerDead
	}
}
