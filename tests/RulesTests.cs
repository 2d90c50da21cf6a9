/*
 * Checks the GameState, Term, level, dictionary and loader rules directly, with no scene loaded.
 * The expected numbers assume the fresh state from GameTest: level 1, 5 lives, 10 hints and
 * attributes at 1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, needing no scene.</summary>
public class RulesTests : GameTest
{
	[Fact]
	public void LevelsAdvanceUnlockAndWrapAfterTheLast()
	{
		// From level 1, raising the top level also moves the current level to 2.
		GameState.IncrementTopLevel();
		Assert.Equal(2, GameState.currentLevel);
		Assert.Equal(2, GameState.topLevel);

		// Levels 0 and 236 fall outside 1 to 235 and are ignored, so the current level stays at 2.
		GameState.ActivateLevel(0);
		GameState.ActivateLevel(236);
		Assert.Equal(2, GameState.currentLevel);
		GameState.ActivateLevel(235);
		Assert.Equal(235, GameState.topLevel);

		// Advancing past level 235 wraps to level 1, keeps the top level and marks the play as
		// complete.
		GameState.IncrementLevel();
		Assert.Equal(1, GameState.currentLevel);
		Assert.Equal(235, GameState.topLevel);
		Assert.Equal(PlayResult.Complete, GameState.playResult);

		// At current level 1 with top 235, this call is expected to change neither value.
		GameState.IncrementTopLevel();
		Assert.Equal(1, GameState.currentLevel);
		Assert.Equal(235, GameState.topLevel);

		// After the prefs are cleared and reloaded, unlocking all levels sets the top level to
		// 235, and this time the current level moves from 1 to 2.
		PlayerPrefs.DeleteAll();
		GameState.LoadLevelSetting();
		GameState.UnlockAllLevels();
		Assert.Equal(235, GameState.topLevel);
		GameState.IncrementTopLevel();
		Assert.Equal(2, GameState.currentLevel);
	}

	[Fact]
	public void LivesAndHintsFloorAtZeroAndInfiniteOnesAreNeverSpent()
	{
		// Taking more than is held floors the count at zero rather than going negative.
		GameState.DecrementLives(7);
		GameState.DecrementHints(12);
		Assert.Equal(0, GameState.currentLives);
		Assert.False(GameState.HasLives());
		Assert.False(GameState.HasHints());

		GameState.ActivateInfiniteLives();
		GameState.ActivateInfiniteHints();
		GameState.DecrementLives(1);
		GameState.DecrementHints(1);
		Assert.True(GameState.HasLives() && GameState.HasHints());
		Assert.Equal("infinite", GameState.GetDisplayLives());
		Assert.Equal("infinite", GameState.GetDisplayHints());
		// With infinite hints on, the count is left at 0 and only the displayed text becomes
		// "infinite".
		Assert.Equal(0, GameState.currentHints);
	}

	[Fact]
	public void ScoreUsesBothMultipliersAndTheModeChoosesTheShownScore()
	{
		GameState.currentScore = 5;
		GameState.multiplier = 3;
		GameState.IncrementMultiplierLevel();
		GameState.IncrementScore(10);

		// The 10 points are multiplied by 3 and by the doubled multiplier level to give 60. That
		// makes the current score 5 + 60 = 65, while the total, which starts at 0, is 60.
		Assert.Equal(65, GameState.currentScore);
		Assert.Equal(60, GameState.totalScore);
		Assert.Equal(65, GameState.topScore);
		GameState.scoreMode = ScoreMode.Current;
		Assert.Equal("65", GameState.GetDisplayScore());
		GameState.scoreMode = ScoreMode.Total;
		Assert.Equal("60", GameState.GetDisplayScore());
	}

	[Fact]
	public void MultiplierProgressRollsOverAndTheMultiplierCaps()
	{
		GameState.multiplierLevel = 3;
		for (var i = 0; i < 33; i++)
		{
			GameState.IncrementMultiplierProgress();
		}

		// At multiplier level 3, each step adds 3, so 33 steps reach 99.
		Assert.Equal(99, GameState.multiplierProgress);
		GameState.IncrementMultiplierProgress();
		// The 34th step passes 100, resets the progress to 0 and raises the multiplier from 1 to
		// 2.
		Assert.Equal(0, GameState.multiplierProgress);
		Assert.Equal(2, GameState.multiplier);

		GameState.multiplier = 500;
		GameState.IncrementMultiplier();
		// A multiplier of 500 is at the cap, so it is not raised further.
		Assert.Equal(500, GameState.multiplier);
	}

	[Fact]
	public void AttributesSurprisesAndTheRateMarkerKeepTheirLimits()
	{
		GameState.IncrementAttribute(LevelAttribute.Dexterity);
		Assert.Equal(2, GameState.currentDexterity);
		Assert.Equal(1, GameState.currentCharisma);

		// Of nine tries, only three grant a surprise life and five grant a surprise hint.
		Assert.Equal(3, Enumerable.Range(0, 9).Count(i => GameState.IncrementSurpriseLives()));
		Assert.Equal(5, Enumerable.Range(0, 9).Count(i => GameState.IncrementSurpriseHints()));

		// The rate prompt is allowed from level 25 on, and never again once the rating is
		// confirmed.
		GameState.currentLevel = 24;
		Assert.False(GameState.CanAskForRate());
		GameState.currentLevel = 25;
		Assert.True(GameState.CanAskForRate());
		GameState.ConfirmRateComplete();
		Assert.False(GameState.CanAskForRate());
	}

	[Fact]
	public void SettingsSurviveARestartEncoded()
	{
		GameState.ActivateLevel(42);
		GameState.IncrementLives(3);
		GameState.IncrementHints(4);
		GameState.IncrementScore(12345);
		GameState.IncrementMultiplierProgress();
		GameState.IncrementAttribute(LevelAttribute.Wisdom);
		GameState.ConfirmRateComplete();
		PlayerPrefs.Save();

		// Reads the only prefs file on disk. The raw score must not appear there in plain text, so
		// the values are stored encoded.
		var file = File.ReadAllText(Directory.GetFiles(Path.Combine(System.Environment.GetEnvironmentVariable("HOME"), ".config"), "*", SearchOption.AllDirectories).Single());
		Assert.DoesNotContain("12345", file);
		Restart();
		// The fields are zeroed after Restart so that the assertion can only pass if
		// LoadAllSettings reloads them.
		GameState.currentLevel = GameState.currentLives = GameState.currentHints = 0;
		GameState.totalScore = GameState.multiplierProgress = GameState.currentWisdom = 0;
		GameState.LoadAllSettings();

		// The expected values follow from the steps above: lives 5 + 3 = 8, hints 10 + 4 = 14, one
		// progress step of 1, and wisdom raised from 1 to 2.
		Assert.Equal(new long[] { 42, 42, 8, 14, 12345, 1, 2 }, new long[] { GameState.currentLevel, GameState.topLevel,
			GameState.currentLives, GameState.currentHints, GameState.totalScore, GameState.multiplierProgress, GameState.currentWisdom });
		Assert.False(GameState.CanAskForRate());
	}

	[Fact]
	public void TermsSplitRowsAndMatchTheirKeyValue()
	{
		// A literal backslash-n in the value splits rows just as a real newline does. KeyValue
		// joins the rows, PlainValue puts a space between them, and Match compares
		// case-sensitively.
		var term = new Term("HOT\\nDOG", ContentLanguage.English);
		Assert.Equal(new[] { "HOT", "DOG" }, term.CharMap.Select(r => new string(r)));
		Assert.Equal("HOTDOG", term.KeyValue);
		Assert.Equal("HOT DOG", term.PlainValue);
		Assert.True(term.Match("HOTDOG"));
		Assert.False(term.Match("hotdog"));

		var spaced = new Term("ICE CREAM\nCONE", ContentLanguage.English);
		Assert.Equal(2, spaced.CharMap.Length);
		// The space inside "ICE CREAM" is not a row break, but KeyValue still leaves it out.
		Assert.Equal("ICECREAMCONE", spaced.KeyValue);
	}

	[Fact]
	public void LevelsChooseTheContentLanguageThenDefaultThenEnglish()
	{
		// Builds a level with one puzzle per given language, each term holding its own language
		// name, so KeyValue shows which puzzle was chosen.
		VisualWordLevel Level(params ContentLanguage[] languages)
		{
			var level = new VisualWordLevel();
			level.puzzles = languages.Select(l => new VisualWordPuzzle { terms = new[] { new Term { value = l.ToString(), language = l } } }).ToArray();
			level.Loaded();
			return level;
		}

		LanguageManager.contentLanguage = ContentLanguage.Spanish;
		Assert.Equal("Spanish", Level(ContentLanguage.English, ContentLanguage.Default, ContentLanguage.Spanish).currentPuzzle.currentTerm.KeyValue);
		Assert.Equal("Default", Level(ContentLanguage.English, ContentLanguage.Default).currentPuzzle.currentTerm.KeyValue);
		Assert.Equal("English", Level(ContentLanguage.French, ContentLanguage.English).currentPuzzle.currentTerm.KeyValue);
		// If neither the content language, Default nor English is present, no puzzle is chosen.
		Assert.Null(Level(ContentLanguage.French).currentPuzzle);
	}

	[Fact]
	public void TheDictionaryFillsExactlyTheAskedLength()
	{
		var dictionary = new WordDictionary { words = new[] { "CAT", "DOG" } };
		var value = dictionary.GetRandomString(5);

		// Whole words are joined and the result is cut to the asked length, so a five-letter
		// result is three letters of one word and two of another.
		Assert.Equal(5, value.Length);
		Assert.Contains(value, new[] { "CATCA", "CATDO", "DOGCA", "DOGDO" });
	}

	[Fact]
	public void EveryLevelOfBothModesLoadsATerm()
	{
		// The language must be set up before loading, because levels choose their term by content
		// language.
		LanguageManager.Init();
		foreach (var mode in new[] { "Picture", "Emoji" })
		{
			var map = Resources.Load<VisualWordMap>("LevelMaps/" + mode + "Map");
			for (var number = 1; number <= 235; number++)
			{
				var level = LevelLoader.Load(mode, map, number);
				Assert.Equal(4, level.currentPuzzle.sprites.Length);
				Assert.NotEmpty(level.currentPuzzle.currentTerm.KeyValue);
			}
		}

		// The dictionary loaded from resources must hold more than 20 words.
		Assert.True(DictionaryLoader.Load().words.Length > 20);
	}
}
