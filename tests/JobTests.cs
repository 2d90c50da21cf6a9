/*
 * Drives the game through its scenes the way a player would, one test per job, and checks both
 * what the screen shows and the saved GameState. The helpers inherited from GameTest (Dashboard,
 * Game, Home, Restart, Tap, Type, Shows, Scene, output) load a scene, press a labelled control,
 * type letters on the keypad, or search the rendered screen text and the logged output. Each test
 * starts from the same fresh state, so the numbers assume 5 lives and 10 hints at the start, level
 * 1 and English content.
 */
using System.Linq;
using SelriRex.Store;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's jobs, one test a job, through the example's scenes.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void AppStartSetsTheLanguageAndTheShopShowsPrices()
	{
		// The shop opens from the dashboard, so the dashboard scene has to load before "Get lives"
		// can be tapped.
		Dashboard();
		Tap("Get lives");

		Assert.Equal("en", LanguageManager.languageCode);
		Assert.True(StoreManager.instance.isReady);
		// Without a real store the price reads "n/a", and the button text still carries the pack
		// name.
		Assert.True(Shows("[n/a 25 lives]"));
	}

	[Fact]
	public void HomeShowsSavedProgressAndPlayOpensTheDashboard()
	{
		GameState.ActivateLevel(7);
		GameState.IncrementScore(250);
		// Restart reloads from saved settings, so the level and score set above only show on Home
		// if they were persisted.
		Restart();
		Home();

		Assert.True(Shows("Level: 7"));
		Assert.True(Shows("Score: 250"));
		Tap("Play");
		Assert.Equal("PortraitDashboard", Scene);
	}

	[Fact]
	public void DashboardShowsAttributesAndPlaySpendsALifeUntilNoneAreLeft()
	{
		// The five increments show as "Wisdom level 2", so the shown level is not the raw count of
		// increments.
		for (var i = 0; i < 5; i++)
		{
			GameState.IncrementAttribute(LevelAttribute.Wisdom);
		}

		Dashboard();
		Assert.True(Shows("Wisdom: Wisdom level 2"));
		Assert.True(Shows("Strength: Strength level 0"));
		Tap("Play");
		Assert.Equal("PortraitGame", Scene);
		// Entering the game spends one of the starting five lives.
		Assert.Equal(4, GameState.currentLives);

		// The remaining four are removed, so the next Play finds none and stays on the dashboard
		// with the warning.
		GameState.DecrementLives(4);
		Dashboard();
		Tap("Play");
		Assert.Equal("PortraitDashboard", Scene);
		Assert.True(Shows("Message: You're out of lives. Add more lives to play."));
	}

	[Fact]
	public void SolvingAPictureLevelScoresAndShowsTheEnding()
	{
		GameState.IncrementMultiplier();
		Game();
		Assert.True(Shows("Clues: <dumbbell> <anvil> <horseshoe> <nail>"));
		Assert.True(Shows("Row(Clone): <slot> <slot> <slot> <slot>"));

		// A solved level is expected to leave a total of 200 after the one raised multiplier, one
		// hint more than the starting 10, and a strength of 2, because this level rewards
		// strength.
		Type("IRON");

		Assert.True(Object.FindObjectOfType<KeypadController>().keySound.isPlaying);
		Assert.Equal(200, GameState.totalScore);
		Assert.Equal(11, GameState.currentHints);
		Assert.Equal(2, GameState.currentStrength);
		Assert.True(Shows("Solution: IRON"));
		Assert.True(Shows("<strength>"));
		Assert.True(Shows("[Next]"));
	}

	[Fact]
	public void ATwoWordAnswerTakesTwoRows()
	{
		Game(LevelMode.Picture, 4);
		// Counts the screen lines for answer rows; the four-level answer is laid out on two rows.
		Assert.Equal(2, Player.Screen().Split('\n').Count(l => l.StartsWith("Row(Clone)")));

		Type("HOTDOG");

		// The rows are typed together without a space, but the solution shows the words apart.
		Assert.True(Shows("Solution: HOT DOG"));
	}

	[Fact]
	public void SolvingAnEmojiLevelShowsItsSpritesAndEnding()
	{
		Game(LevelMode.Emoji);
		Assert.True(Shows("Clues: <red_heart> <beating_heart> <stethoscope> <runner>"));

		Type("HEART");

		Assert.True(Shows("Solution: HEART"));
		Assert.True(Shows("<constitution>"));
		// This emoji level rewards constitution, which rises from 1 to 2.
		Assert.Equal(2, GameState.currentConstitution);
	}

	[Fact]
	public void AWrongAnswerCostsALifeAndReplayRebinds()
	{
		Game();
		Type("NORI");

		// From 5, entering the game spent one life and the wrong answer spent another.
		Assert.Equal(3, GameState.currentLives);
		Assert.True(Shows("Title: Wrong answer!"));
		Tap("Replay");
		Assert.False(Shows("Title: Wrong answer!"));
		Assert.True(Shows("Row(Clone): <slot> <slot> <slot> <slot>"));
	}

	[Fact]
	public void ResetClearsTheTypedLetters()
	{
		Game();
		Type("IR");
		Assert.True(Shows("Row(Clone): I R <slot> <slot>"));

		Tap("Reset");

		Assert.True(Shows("Row(Clone): <slot> <slot> <slot> <slot>"));
		// Reset has to give the letters back to the keypad, so the keypad line holds no empty
		// slot.
		Assert.DoesNotContain("<slot>", Player.Screen().Split('\n').First(l => l.StartsWith("Keypad")));
	}

	[Fact]
	public void RevealSpendsAHintOrAsksForMore()
	{
		Game();
		Tap("Reveal");
		Assert.True(Shows("Row(Clone): I <slot> <slot> <slot>"));
		// A reveal fills the first slot and spends one of the 10 hints.
		Assert.Equal(9, GameState.currentHints);

		// With the hints at zero, the second reveal changes no slot and asks the player to buy
		// hints.
		GameState.DecrementHints(9);
		Tap("Reveal");
		Assert.True(Shows("Row(Clone): I <slot> <slot> <slot>"));
		Assert.True(Shows("Message: You're out of hints. Please add more hints."));
	}

	/// <summary>
	/// Each case gives the level played, its answer, the expected level label after Next, and the
	/// popup that should appear; null means none. Level 10 offers the house ad, levels 25 and up
	/// offer a rating, and solving the last level (235) wraps to level 1.
	/// </summary>
	[Theory]
	[InlineData(1, "IRON", "Level: 2", null)]
	[InlineData(10, "OWL", "Level: 11", "Message: Try our other word game!")]
	[InlineData(25, "OWL", "Level: 26", "Description: Enjoying Visual Words? Rate us!")]
	[InlineData(235, "OWL", "Level: 1", "Description: Enjoying Visual Words? Rate us!")]
	public void NextLevelLoadsTheNextAndOffersRateOrAnAd(int level, string answer, string next, string popup)
	{
		Game(LevelMode.Picture, level);
		Type(answer);
		Tap("Next");

		Assert.True(Shows(next));
		Assert.False(Shows("Solution: " + answer));
		// A popup is present exactly when one is expected, whether it is the ad with its Download
		// button or the rate prompt with its Yes button.
		Assert.Equal(popup != null, Shows("[Download]") || Shows("[Yes]"));
		Assert.True(popup == null || Shows(popup));
	}

	[Fact]
	public void RateYesMarksRatedAndOpensTheStoreNoDoesNot()
	{
		Game(LevelMode.Picture, 25);
		Type("OWL");
		Tap("Next");
		// Declining keeps the player eligible and opens no store link.
		Tap("No");
		Assert.True(GameState.CanAskForRate());
		Assert.DoesNotContain("market://", output.ToString());

		// Because "No" left the player eligible, solving the next level offers the rating again.
		Type("IRON");
		Tap("Next");
		Tap("Yes");
		Assert.False(GameState.CanAskForRate());
		Assert.False(Shows("[Yes]"));
		Assert.Contains("Open URL: market://details?id=com.selrirex.visualwords", output.ToString());
	}

	[Fact]
	public void RateHandlerOpensTheStoreLink()
	{
		Home();
		Tap("Rate");

		// The trailing newline checks that the logged URL ends there, with no further text.
		Assert.Contains("Open URL: market://details?id=com.selrirex.visualwords\n", output.ToString());
	}

	[Fact]
	public void TheShopSellsOnlyWhatTheStorePaysFor()
	{
		Dashboard();
		Tap("Get lives");
		Tap("25 lives");
		// The test store declines purchases unless one is paid for first, so no lives are added
		// and the starting 5 remain.
		Assert.True(Shows("Message: Unable to complete the action. Reason: PaymentDeclined"));
		Assert.Equal(5, GameState.currentLives);

		UnityPurchasing.PayNextPurchase();
		Tap("Get hints");
		Tap("250 hints");
		// After a paid 250-hint pack the hints go from 10 to 260, and the popup closes by itself.
		Assert.True(Shows("Message: Successful purchase. Thank you very much!"));
		Assert.False(Shows("[Close]"));
		Assert.Equal(260, GameState.currentHints);

		// A store that is not ready refuses the purchase. The flag is restored afterwards because
		// StoreManager.instance lives outside this scene.
		StoreManager.instance.isReady = false;
		Tap("Get lives");
		Tap("100 lives");
		Assert.True(Shows("Message: Store not ready! Please check your connection and try again."));
		StoreManager.instance.isReady = true;
	}

	[Fact]
	public void OffersPayALifeOrAHintForAnAd()
	{
		Dashboard();
		Tap("Get lives");
		Assert.True(Player.Click("Watch an ad for a life"));
		// Time stays paused while the rewarded ad plays, and one second of run time lets it
		// finish.
		Assert.Equal(0f, Time.timeScale);
		Player.Run(1f);
		Assert.Equal(1f, Time.timeScale);
		Tap("Get hints");
		Tap("Watch an ad for a hint");

		// Each ad adds one life or one hint to the starting 5 and 10.
		Assert.Equal(6, GameState.currentLives);
		Assert.Equal(11, GameState.currentHints);
		Assert.Contains("[Ad] Unity rewardedVideo", output.ToString());
	}

	[Fact]
	public void SurpriseGivesAtMostThreeLivesAndFiveHints()
	{
		Dashboard();
		// Many clicks check the caps: however often the surprise is opened, only 3 lives and 5
		// hints are ever added.
		for (var i = 0; i < 400; i++)
		{
			Assert.True(Player.Click("Surprise"));
		}

		Assert.Equal(8, GameState.currentLives);
		Assert.Equal(15, GameState.currentHints);
	}

	[Fact]
	public void HouseAdDownloadMarksRatedAndOpensTheLinkDismissOnlyCloses()
	{
		Game(LevelMode.Picture, 10);
		Type("OWL");
		Tap("Next");
		// Dismissing only closes the ad. It logs no link, which the check after the next solve
		// relies on.
		Tap("Dismiss");
		Assert.False(Shows("[Download]"));

		Type("IRON");
		Tap("Next");
		Assert.DoesNotContain("visualwords2", output.ToString());
		Tap("Download");
		Assert.False(Shows("[Download]"));
		Assert.Contains("Open URL: market://details?id=com.selrirex.visualwords2", output.ToString());
		// Level 30 would otherwise qualify for the rate prompt, so a false here shows that
		// Download marked the player as rated.
		GameState.currentLevel = 30;
		Assert.False(GameState.CanAskForRate());
	}

	[Fact]
	public void EscapeBackAndGameOverGoHomeAndEscapeAtHomeQuits()
	{
		Dashboard();
		// The Escape key is handled with a delay, so the test runs 0.2 seconds before checking the
		// scene.
		Player.Key(KeyCode.Escape);
		Player.Run(0.2f);
		Assert.Equal("PortraitHome", Scene);

		Tap("Play");
		Tap("Play");
		Tap("Back");
		Assert.Equal("PortraitHome", Scene);

		Tap("Play");
		// From Home, two Plays lead through the dashboard into the game.
		Tap("Play");
		Type("NORI");
		Assert.True(Player.Click("Home"));
		// After a wrong answer, Home does not leave at once: the game scene is still shown after
		// 0.5 seconds and Home is shown by one second.
		Player.Run(0.5f);
		Assert.Equal("PortraitGame", Scene);
		Player.Run(0.5f);
		Assert.Equal("PortraitHome", Scene);
		Assert.Equal(PlayResult.GameOver, GameState.playResult);

		var quit = false;
		// Quitting is detected through the Application.quitting event rather than a scene change.
		Application.quitting += () => quit = true;
		Player.Key(KeyCode.Escape);
		Player.Run(0.2f);
		Assert.True(quit);
	}

	[Fact]
	public void MuteSilencesKeysAndIsRememberedAcrossStarts()
	{
		Home();
		Tap("Mute");
		// Muting pauses the AudioListener, and the choice must survive Restart.
		Assert.True(AudioListener.pause);
		Restart();
		Home();
		Assert.True(Shows("Audio: [Unmute]"));

		Tap("Play");
		Tap("Play");
		Type("I");
		Assert.False(Object.FindObjectOfType<KeypadController>().keySound.isPlaying);
	}

	[Fact]
	public void ShareSendsTheIntentAndLikeAndSupportOpenTheirLinks()
	{
		Home();
		Tap("Share");
		Tap("Like");
		Tap("Help");
		Tap("Support");

		// Sharing builds an Android ACTION_SEND intent whose text includes the current level.
		Assert.Contains("Start activity: android.content.Intent setAction(android.content.Intent.ACTION_SEND) putExtra(android.content.Intent.EXTRA_TEXT, I'm on level 1 of Visual Words. Can you guess the words?) putExtra(android.content.Intent.EXTRA_SUBJECT, Visual Words)", output.ToString());
		Assert.Contains("Open URL: https://selrirex.example/like", output.ToString());
		Assert.Contains("Open URL: mailto:support@selrirex.example", output.ToString());
	}

	[Fact]
	public void PopupsShowAndHideAndTheNotificatorClosesWithItsSounds()
	{
		Home();
		Tap("Help");
		Assert.True(Shows("Message: Need help with a puzzle?"));
		Tap("Close");
		Assert.False(Shows("Message: Need help with a puzzle?"));

		Tap("Play");
		var notificator = Object.FindObjectOfType<Notificator>();
		// The entry sound starts at once. The message is on screen after two seconds and gone by
		// 3.5 seconds, when the exit sound plays.
		notificator.Show("Hello");
		Assert.True(notificator.soundIn.isPlaying);
		Player.Run(2f);
		Assert.True(Shows("Message: Hello"));
		Player.Run(1.5f);
		Assert.False(Shows("Message: Hello"));
		Assert.True(notificator.soundOut.isPlaying);
	}

	[Fact]
	public void RotatorSpinsTimerCallsBackAndInputHelperSeesUiUnderThePointer()
	{
		Home();
		var logo = Object.FindObjectOfType<Rotator>();
		var angle = logo.transform.eulerAngles.z;
		Player.Run(1f);
		// The logo is expected to turn 90 degrees in one second, to within one decimal place.
		Assert.Equal(angle + 90f, logo.transform.eulerAngles.z, 1);

		var calls = 0;
		logo.StartCoroutine(Timer.Start(1f, () => calls++));
		logo.StartCoroutine(Timer.NextFrame(() => calls += 10));
		logo.StartCoroutine(Timer.StartRealtime(0.5f, () => calls += 100));
		Player.Run(0.6f);
		// After 0.6 seconds the next-frame callback (10) and the 0.5-second realtime callback
		// (100) have run, but the one-second callback has not. It adds the last 1 by 1.1 seconds.
		Assert.Equal(110, calls);
		Player.Run(0.5f);
		Assert.Equal(111, calls);

		// The screen rects are set by hand so that the pointer position alone decides the hit:
		// (5,5) lies on the logo, and (25,5) lies only inside the lives rect, which is expected
		// not to count.
		logo.GetComponent<Image>().screenRect = new Rect(0, 0, 10, 10);
		Object.FindObjectOfType<ToolbarController>().lives.screenRect = new Rect(20, 0, 10, 10);
		Input.mousePosition = new Vector3(5, 5, 0);
		Assert.True(InputHelper.IsPointerOverUIObject());
		Input.mousePosition = new Vector3(25, 5, 0);
		Assert.False(InputHelper.IsPointerOverUIObject());
		Assert.True(InputHelper.IsPointerOverUIObject(Object.FindObjectOfType<Canvas>(), new Vector2(5, 5)));
	}
}
