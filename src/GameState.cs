/*
 * Holds the game's progress as static fields and persists them to PlayerPrefs. Every stored string
 * goes through Helper.TransformTo on write and Helper.TransformFrom on read. LoadAllSettings fills
 * the fields from storage. The mutators change their fields and then call the matching Save
 * method, which writes that group and flushes with PlayerPrefs.Save unless asked to defer. Top
 * values for level, lives and score are raised inside the Save methods whenever the current value
 * reaches them, while the surprise counters and infinite flags stay in memory.
 */
using UnityEngine;

public static class GameState
{
	/// <summary>
	/// PlayerPrefs keys; renaming one leaves data already saved under the old key unread.
	/// </summary>
	private const string CURRENT_LEVEL_SETTING = "CLE1";

	private const string TOP_LEVEL_SETTING = "TLE1";
	private const string CURRENT_LIVES_SETTING = "CLI1";
	private const string TOP_LIVES_SETTING = "TLI1";
	private const string INFINITE_LIVES_SETTING = "ILI1";
	private const string CURRENT_SCORE_SETTING = "CSC1";
	private const string TOP_SCORE_SETTING = "TSC1";
	private const string TOTAL_SCORE_SETTING = "TTS1";
	private const string MULTIPLIER_SETTING = "MTP1";
	private const string MULTIPLIER_PROGRESS_SETTING = "MPG1";
	private const string MULTIPLIER_LEVEL_SETTING = "MLV1";
	private const string CURRENT_HINTS_SETTING = "CHI1";
	private const string INFINITE_HINTS_SETTING = "IHI1";
	private const string CURRENT_STRENGTH_SETTING = "CSTA1";
	private const string CURRENT_DEXTERITY_SETTING = "CDXA1";
	private const string CURRENT_CONSTITUTION_SETTING = "CCTA1";
	private const string CURRENT_INTELLIGENCE_SETTING = "CITA1";
	private const string CURRENT_CHARISMA_SETTING = "CCRA1";
	private const string CURRENT_WISDOM_SETTING = "CWDA1";

	private const string RATE_COMPLETE_SETTING = "RTC1";

	/// <summary>
	/// Last level number: IncrementLevel wraps past it back to 1, and LoadLevelSetting copies it
	/// into maxLevel.
	/// </summary>
	private const int MAX_LEVEL_NUMBER = 235;
	private const int MAX_MULTIPLIER = 500;

	private const int DEFAULT_HINTS = 10;
	private const int DEFAULT_LIVES = 5;

	/// <summary>
	/// Per-process caps for surprise grants; the counters they limit are not saved, so they start
	/// again at 0 on each run.
	/// </summary>
	private const int MAX_SURPRISE_LIVES_PER_SESSION = 3;
	private const int MAX_SURPRISE_HINTS_PER_SESSION = 5;
	private const int MIN_RATE_LEVEL = 25;

	/// <summary>
	/// Set to Complete when play passes the last level; ActivateLevel resets it to None.
	/// </summary>
	public static PlayResult playResult;
	/// <summary>
	/// Chooses which value GetDisplayScore shows.
	/// </summary>
	public static ScoreMode scoreMode;

	#region Level Settings

	public static bool allLevelsUnlocked;
	public static int topLevel;
	public static int currentLevel = 1;
	public static int maxLevel;

	/// <summary>
	/// Reads every persisted group into the static fields. Until this runs the fields hold their
	/// initializers, and maxLevel is 0, which makes ActivateLevel ignore every level.
	/// </summary>
	public static void LoadAllSettings()
	{
		LoadLevelSetting();
		LoadLivesSettings();
		LoadMultiplierSettings();
		LoadScoreSettings();
		LoadHintSettings();
		LoadAttributeSettings();
	}

	/// <summary>
	/// Steps to the next level and saves. At MAX_LEVEL_NUMBER it wraps to 1 and flags Complete,
	/// e.g. 234 -&gt; 235, then 235 -&gt; 1; topLevel stays put because SaveLevelSetting only
	/// raises it.
	/// </summary>
	public static void IncrementLevel()
	{
		if (currentLevel < MAX_LEVEL_NUMBER)
		{
			currentLevel++;
		}
		else
		{
			currentLevel = 1;
			playResult = PlayResult.Complete;
		}

		SaveLevelSetting();
	}

	/// <summary>
	/// With all levels unlocked it just steps currentLevel through IncrementLevel. Otherwise it
	/// raises topLevel by one and moves currentLevel there, e.g. top 7 and current 3 both become 8.
	/// At the last level it only sets Complete.
	/// </summary>
	public static void IncrementTopLevel()
	{
		if (allLevelsUnlocked)
		{
			IncrementLevel();
		}
		else
		{
			if (topLevel < MAX_LEVEL_NUMBER)
			{
				topLevel++;
				currentLevel = topLevel;
			}
			else
			{
				playResult = PlayResult.Complete;
			}

			SaveLevelSetting();
		}
	}

	/// <summary>
	/// Writes currentLevel and raises topLevel if the current level has reached it. The nested top
	/// write is deferred so that only one PlayerPrefs.Save runs.
	/// </summary>
	private static void SaveLevelSetting(bool deferrSaving = false)
	{
		PlayerPrefs.SetString(CURRENT_LEVEL_SETTING, Helper.TransformTo(currentLevel.ToString()));

		if (currentLevel >= topLevel)
		{
			topLevel = currentLevel;
			SaveTopLevelSetting(true);
		}

		if (!deferrSaving)
		{
			PlayerPrefs.Save();
		}
	}

	private static void SaveTopLevelSetting(bool deferrSaving = false)
	{
		PlayerPrefs.SetString(TOP_LEVEL_SETTING, Helper.TransformTo(topLevel.ToString()));

		if (!deferrSaving)
		{
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Jumps to a level in 1..maxLevel and clears playResult; numbers outside that range are
	/// ignored without error. Picking a level above topLevel raises topLevel through
	/// SaveLevelSetting.
	/// </summary>
	public static void ActivateLevel(int levelNo)
	{
		if (levelNo <= maxLevel
		    && levelNo > 0)
		{
			currentLevel = levelNo;
			SaveLevelSetting();
			playResult = PlayResult.None;
		}
	}

	/// <summary>
	/// A missing value gives level 1, and a stored value that isn't numeric makes int.Parse throw.
	/// maxLevel must be set before UpdateTopLevel runs, because that method may copy it into
	/// topLevel.
	/// </summary>
	public static void LoadLevelSetting()
	{
		var value = Helper.TransformFrom(PlayerPrefs.GetString(CURRENT_LEVEL_SETTING, string.Empty));
		currentLevel = string.IsNullOrEmpty(value) ? 1 : int.Parse(value);

		maxLevel = MAX_LEVEL_NUMBER;

		UpdateTopLevel();
	}

	/// <summary>
	/// Rereads topLevel from storage, replacing the in-memory value. When all levels are unlocked
	/// it forces topLevel to maxLevel and saves it.
	/// </summary>
	private static void UpdateTopLevel()
	{
		var value = Helper.TransformFrom(PlayerPrefs.GetString(TOP_LEVEL_SETTING, string.Empty));
		topLevel = string.IsNullOrEmpty(value) ? 1 : int.Parse(value);

		if (allLevelsUnlocked && topLevel != maxLevel)
		{
			topLevel = maxLevel;

			SaveTopLevelSetting();
		}
	}

	/// <summary>
	/// Raises topLevel to maxLevel through UpdateTopLevel; the allLevelsUnlocked flag itself is not
	/// saved here.
	/// </summary>
	public static void UnlockAllLevels()
	{
		allLevelsUnlocked = true;

		UpdateTopLevel();
	}

	#endregion

	#region Lives Settings

	public static bool infiniteLives;
	public static int currentLives = DEFAULT_LIVES;
	/// <summary>
	/// Highest currentLives reached; it is raised and stored in SaveLivesSettings, but
	/// LoadLivesSettings reads back only currentLives.
	/// </summary>
	public static int topLives = DEFAULT_LIVES;
	public static int surpriseLives;

	public static bool HasLives()
	{
		return infiniteLives || currentLives > 0;
	}

	public static string GetDisplayLives()
	{
		if (infiniteLives)
		{
			return "infinite";
		}

		return currentLives.ToString();
	}

	/// <summary>
	/// Sets only the in-memory flag; currentLives is left unchanged and nothing here saves the
	/// flag.
	/// </summary>
	public static void ActivateInfiniteLives()
	{
		infiniteLives = true;
	}

	/// <summary>
	/// Adds lives with no cap, even while infinite lives are active.
	/// </summary>
	public static void IncrementLives(int lives = 1)
	{
		currentLives += lives;

		SaveLivesSettings();
	}

	/// <summary>
	/// Subtracts and clamps at 0, e.g. 2 lives minus 3 gives 0. With infinite lives it neither
	/// changes nor saves anything.
	/// </summary>
	public static void DecrementLives(int lives = 1)
	{
		if (!infiniteLives)
		{
			currentLives -= lives;
			if (currentLives < 0)
			{
				currentLives = 0;
			}

			SaveLivesSettings();
		}
	}

	/// <summary>
	/// Allows at most MAX_SURPRISE_LIVES_PER_SESSION grants per process and returns whether this
	/// one was allowed. It only counts grants; the life itself is added with IncrementLives.
	/// </summary>
	public static bool IncrementSurpriseLives()
	{
		if (surpriseLives < MAX_SURPRISE_LIVES_PER_SESSION)
		{
			surpriseLives++;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Writes currentLives, and when it reaches topLives also raises and writes topLives, all
	/// before a single flush.
	/// </summary>
	private static void SaveLivesSettings(bool deferrSaving = false)
	{
		PlayerPrefs.SetString(CURRENT_LIVES_SETTING, Helper.TransformTo(currentLives.ToString()));

		if (currentLives >= topLives)
		{
			topLives = currentLives;
			PlayerPrefs.SetString(TOP_LIVES_SETTING, Helper.TransformTo(topLives.ToString()));
		}

		if (!deferrSaving)
		{
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// A missing value falls back to DEFAULT_LIVES.
	/// </summary>
	public static void LoadLivesSettings()
	{
		var value = Helper.TransformFrom(PlayerPrefs.GetString(CURRENT_LIVES_SETTING, string.Empty));
		currentLives = string.IsNullOrEmpty(value) ? DEFAULT_LIVES : int.Parse(value);
	}

	#endregion

	#region Score Settings

	public static long currentScore;
	public static long topScore;
	public static long totalScore;

	/// <summary>
	/// Current mode shows the current score, and any other mode shows the lifetime total.
	/// </summary>
	public static string GetDisplayScore()
	{
		if (scoreMode == ScoreMode.Current)
		{
			return currentScore.ToString();
		}

		return totalScore.ToString();
	}

	/// <summary>
	/// Scales points by both multiplier and multiplierLevel before adding them to the current and
	/// total scores, e.g. 10 points at multiplier 3 and level 2 adds 60. The long points value
	/// widens the product.
	/// </summary>
	public static void IncrementScore(long points = 1)
	{
		var totalPoints = points * multiplier * multiplierLevel;

		currentScore += totalPoints;
		totalScore += totalPoints;

		SaveScoreSettings();
	}

	/// <summary>
	/// Current and total scores are written every time; topScore changes only when currentScore
	/// reaches it.
	/// </summary>
	private static void SaveScoreSettings(bool deferrSaving = false)
	{
		PlayerPrefs.SetString(CURRENT_SCORE_SETTING, Helper.TransformTo(currentScore.ToString()));
		PlayerPrefs.SetString(TOTAL_SCORE_SETTING, Helper.TransformTo(totalScore.ToString()));

		if (currentScore >= topScore)
		{
			topScore = currentScore;
			PlayerPrefs.SetString(TOP_SCORE_SETTING, Helper.TransformTo(topScore.ToString()));
		}

		if (!deferrSaving)
		{
			PlayerPrefs.Save();
		}
	}

	public static void LoadScoreSettings()
	{
		var value = Helper.TransformFrom(PlayerPrefs.GetString(CURRENT_SCORE_SETTING, string.Empty));
		currentScore = string.IsNullOrEmpty(value) ? 0 : long.Parse(value);

		value = Helper.TransformFrom(PlayerPrefs.GetString(TOP_SCORE_SETTING, string.Empty));
		topScore = string.IsNullOrEmpty(value) ? 0 : long.Parse(value);

		value = Helper.TransformFrom(PlayerPrefs.GetString(TOTAL_SCORE_SETTING, string.Empty));
		totalScore = string.IsNullOrEmpty(value) ? 0 : long.Parse(value);
	}

	#endregion

	#region Multiplier

	public static int multiplier = 1;
	public static int multiplierProgress;
	public static int multiplierLevel = 1;
	/// <summary>
	/// Progress threshold at which IncrementMultiplierProgress bumps multiplier.
	/// </summary>
	public static int multiplierMax = 100;

	/// <summary>
	/// Has no upper bound, unlike multiplier; a higher level fills progress faster and scales every
	/// score award.
	/// </summary>
	public static void IncrementMultiplierLevel()
	{
		multiplierLevel++;
		SaveMultiplierSettings();
	}

	/// <summary>
	/// Adds multiplierLevel to progress. Reaching multiplierMax resets progress to 0, dropping any
	/// excess, and bumps multiplier, e.g. 98 + 3 = 101 -&gt; 0. Each branch ends in one save.
	/// </summary>
	public static void IncrementMultiplierProgress()
	{
		multiplierProgress += multiplierLevel;

		if (multiplierProgress >= multiplierMax)
		{
			multiplierProgress = 0;

			IncrementMultiplier();
		}
		else
		{
			SaveMultiplierSettings();
		}
	}

	/// <summary>
	/// Stops at MAX_MULTIPLIER but still saves, which also stores any progress reset made by the
	/// caller.
	/// </summary>
	public static void IncrementMultiplier()
	{
		if (multiplier < MAX_MULTIPLIER)
		{
			multiplier++;
		}

		SaveMultiplierSettings();
	}

	private static void SaveMultiplierSettings(bool deferrSaving = false)
	{
		PlayerPrefs.SetString(MULTIPLIER_SETTING, Helper.TransformTo(multiplier.ToString()));
		PlayerPrefs.SetString(MULTIPLIER_PROGRESS_SETTING, Helper.TransformTo(multiplierProgress.ToString()));
		PlayerPrefs.SetString(MULTIPLIER_LEVEL_SETTING, Helper.TransformTo(multiplierLevel.ToString()));

		if (!deferrSaving)
		{
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Missing values fall back to multiplier 1, progress 0 and level 1, matching the field
	/// initializers.
	/// </summary>
	public static void LoadMultiplierSettings()
	{
		var value = Helper.TransformFrom(PlayerPrefs.GetString(MULTIPLIER_SETTING, string.Empty));
		multiplier = string.IsNullOrEmpty(value) ? 1 : int.Parse(value);

		value = Helper.TransformFrom(PlayerPrefs.GetString(MULTIPLIER_PROGRESS_SETTING, string.Empty));
		multiplierProgress = string.IsNullOrEmpty(value) ? 0 : int.Parse(value);

		value = Helper.TransformFrom(PlayerPrefs.GetString(MULTIPLIER_LEVEL_SETTING, string.Empty));
		multiplierLevel = string.IsNullOrEmpty(value) ? 1 : int.Parse(value);
	}

	#endregion

	#region Hints

	public static bool infiniteHints;
	public static int currentHints = DEFAULT_HINTS;
	public static int surpriseHints;

	public static string GetDisplayHints()
	{
		if (infiniteHints)
		{
			return "infinite";
		}

		return currentHints.ToString();
	}

	public static bool HasHints()
	{
		return infiniteHints || currentHints > 0;
	}

	/// <summary>
	/// Sets only the in-memory flag; currentHints is left unchanged.
	/// </summary>
	public static void ActivateInfiniteHints()
	{
		infiniteHints = true;
	}

	public static void IncrementHints(int hints = 1)
	{
		currentHints += hints;

		SaveHintSettings();
	}

	/// <summary>
	/// Takes an explicit count and clamps at 0. With infinite hints it neither changes nor saves
	/// anything.
	/// </summary>
	public static void DecrementHints(int hints)
	{
		if (!infiniteHints)
		{
			currentHints -= hints;
			if (currentHints < 0)
			{
				currentHints = 0;
			}

			SaveHintSettings();
		}
	}

	/// <summary>
	/// Allows at most MAX_SURPRISE_HINTS_PER_SESSION grants per process and reports whether this
	/// one was allowed; currentHints is not changed.
	/// </summary>
	public static bool IncrementSurpriseHints()
	{
		if (surpriseHints < MAX_SURPRISE_HINTS_PER_SESSION)
		{
			surpriseHints++;
			return true;
		}

		return false;
	}

	private static void SaveHintSettings(bool deferrSaving = false)
	{
		PlayerPrefs.SetString(CURRENT_HINTS_SETTING, Helper.TransformTo(currentHints.ToString()));

		if (!deferrSaving)
		{
			PlayerPrefs.Save();
		}
	}

	public static void LoadHintSettings()
	{
		var value = Helper.TransformFrom(PlayerPrefs.GetString(CURRENT_HINTS_SETTING, string.Empty));
		currentHints = string.IsNullOrEmpty(value) ? DEFAULT_HINTS : int.Parse(value);
	}

	#endregion

	#region Character Attributes

	public static int currentStrength;
	public static int currentDexterity;
	public static int currentConstitution;
	public static int currentIntelligence;
	public static int currentCharisma;
	public static int currentWisdom;

	/// <summary>
	/// Raises one attribute by one and then saves all six. A value outside the listed cases changes
	/// nothing but still saves.
	/// </summary>
	public static void IncrementAttribute(LevelAttribute attribute)
	{
		switch (attribute)
		{
			case LevelAttribute.Charisma:
				currentCharisma++;
				break;
			case LevelAttribute.Constitution:
				currentConstitution++;
				break;
			case LevelAttribute.Dexterity:
				currentDexterity++;
				break;

			case LevelAttribute.Intelligence:
				currentIntelligence++;
				break;

			case LevelAttribute.Strength:
				currentStrength++;
				break;

			case LevelAttribute.Wisdom:
				currentWisdom++;
				break;
		}

		SaveAttributeSettings();
	}

	private static void SaveAttributeSettings(bool deferrSaving = false)
	{
		PlayerPrefs.SetString(CURRENT_STRENGTH_SETTING, Helper.TransformTo(currentStrength.ToString()));
		PlayerPrefs.SetString(CURRENT_DEXTERITY_SETTING, Helper.TransformTo(currentDexterity.ToString()));
		PlayerPrefs.SetString(CURRENT_CONSTITUTION_SETTING, Helper.TransformTo(currentConstitution.ToString()));
		PlayerPrefs.SetString(CURRENT_INTELLIGENCE_SETTING, Helper.TransformTo(currentIntelligence.ToString()));
		PlayerPrefs.SetString(CURRENT_WISDOM_SETTING, Helper.TransformTo(currentWisdom.ToString()));
		PlayerPrefs.SetString(CURRENT_CHARISMA_SETTING, Helper.TransformTo(currentCharisma.ToString()));

		if (!deferrSaving)
		{
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Each missing attribute loads as 1, although the fields start at 0 before this runs.
	/// </summary>
	public static void LoadAttributeSettings()
	{
		var value = Helper.TransformFrom(PlayerPrefs.GetString(CURRENT_STRENGTH_SETTING, string.Empty));
		currentStrength = string.IsNullOrEmpty(value) ? 1 : int.Parse(value);

		value = Helper.TransformFrom(PlayerPrefs.GetString(CURRENT_DEXTERITY_SETTING, string.Empty));
		currentDexterity = string.IsNullOrEmpty(value) ? 1 : int.Parse(value);

		value = Helper.TransformFrom(PlayerPrefs.GetString(CURRENT_CONSTITUTION_SETTING, string.Empty));
		currentConstitution = string.IsNullOrEmpty(value) ? 1 : int.Parse(value);

		value = Helper.TransformFrom(PlayerPrefs.GetString(CURRENT_INTELLIGENCE_SETTING, string.Empty));
		currentIntelligence = string.IsNullOrEmpty(value) ? 1 : int.Parse(value);

		value = Helper.TransformFrom(PlayerPrefs.GetString(CURRENT_WISDOM_SETTING, string.Empty));
		currentWisdom = string.IsNullOrEmpty(value) ? 1 : int.Parse(value);

		value = Helper.TransformFrom(PlayerPrefs.GetString(CURRENT_CHARISMA_SETTING, string.Empty));
		currentCharisma = string.IsNullOrEmpty(value) ? 1 : int.Parse(value);
	}

	#endregion

	/// <summary>
	/// Returns false below MIN_RATE_LEVEL without reading storage. From that level on it allows
	/// asking unless the stored marker equals the one ConfirmRateComplete writes; a non-numeric
	/// stored value makes int.Parse throw.
	/// </summary>
	public static bool CanAskForRate()
	{
		if (currentLevel < MIN_RATE_LEVEL)
		{
			return false;
		}

		var value = Helper.TransformFrom(PlayerPrefs.GetString(RATE_COMPLETE_SETTING, string.Empty));
		return string.IsNullOrEmpty(value) ? true : int.Parse(value) != 255;
	}

	/// <summary>
	/// Writes the marker that CanAskForRate checks but does not call PlayerPrefs.Save. The write is
	/// flushed by the next Save call or when Unity writes preferences on quit.
	/// </summary>
	public static void ConfirmRateComplete()
	{
		PlayerPrefs.SetString(RATE_COMPLETE_SETTING, Helper.TransformTo("255"));
	}
}
