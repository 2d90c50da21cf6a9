using System;
using System.IO;
using System.Linq;
using com.amazon.mas.cpt.ads;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh, with empty PlayerPrefs in a home of its own, and goes through
/// the example's scenes as a player does.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();

	static GameTest()
	{
		Environment.SetEnvironmentVariable("HOME", Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-tests-home")).FullName);
	}

	protected GameTest()
	{
		Restart();
		PlayerPrefs.DeleteAll();
		PlayerPrefs.Save();
		GameState.infiniteLives = GameState.infiniteHints = GameState.allLevelsUnlocked = false;
		GameState.surpriseLives = GameState.surpriseHints = 0;
		GameState.playResult = PlayResult.None;
		GameState.LoadAllSettings();
		AdRequest.noFill = AmazonMobileAdsImpl.noFill = Advertisement.noFill = false;
		Console.SetOut(output);
	}

	protected static void Restart()
	{
		Engine.Reset();
		Scenes.Register(LevelMode.Picture);
	}

	protected static string Scene
	{
		get { return SceneManager.GetActiveScene().name; }
	}

	protected static void Home()
	{
		SceneManager.LoadScene("PortraitHome");
		Player.Run(1f);
	}

	protected static void Dashboard()
	{
		Home();
		Tap("Play");
	}

	protected static void Game(LevelMode mode = LevelMode.Picture, int level = 1)
	{
		Home();
		Scenes.Register(mode);
		GameState.ActivateLevel(level);
		Tap("Play");
		Tap("Play");
	}

	/// <summary>Taps the button as a player does, then lets a second pass.</summary>
	protected static void Tap(string text)
	{
		Assert.True(Player.Click(text), "no button " + text);
		Player.Run(1f);
	}

	protected static void Type(string letters)
	{
		foreach (var letter in letters)
		{
			Assert.True(Player.Click(letter.ToString()), "no key " + letter);
		}

		Player.Run(1f);
	}

	protected static bool Shows(string line)
	{
		return Player.Screen().Split('\n').Any(l => l.Trim() == line);
	}
}
