/*
 * Runs one word-guessing level. Start picks the level map for the mode and calls LoadLevel.
 * LoadLevel loads the level for GameState.currentLevel, sends its clue sprites to the clue view,
 * and binds the current term to the solution and keypad. Keypad and guess events from those views
 * update GameState and the toolbar. A right guess shows the ending after a delay, and a wrong
 * guess shows the fail popup after a delay. NextLevel and ReplayLevel are called from those popups
 * to move on or retry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using SelriRex.Advertising;
using SelriRex.UI;

public class LevelController : MonoBehaviour {
  public LevelMode mode;

  public ToolbarController toolbar;
  public GameObject clues;
  public SolutionController solution;
  public KeypadController keypad;
  public StatsController stats;
  public EndingController ending;
  public PopupController fail;
  public StoreFront shop;
  public RatePopupController rate;

  [HideInInspector]
  public LevelAttribute attribute;
  [HideInInspector]
  public VisualWordLevel level;

  VisualWordMap map;

  void OnEnable() {
    // These handlers are removed in OnDisable, so a disabled controller receives no keypad or
    // guess events.
    keypad.OnClick += OnKeypadClick;
    keypad.OnResetClick += OnResetClick;
    keypad.OnRevealClick += OnRevealClick;
    solution.OnGuess += OnSolutionGuess;
  }

  void OnDisable() {
    keypad.OnClick -= OnKeypadClick;
    keypad.OnResetClick -= OnResetClick;
    keypad.OnRevealClick -= OnRevealClick;
    solution.OnGuess -= OnSolutionGuess;
  }

  void Start() {
    GameState.scoreMode = ScoreMode.Total;

    // Only Picture and Emoji load a map, and LoadLevel depends on map being set here.
    switch (mode) {
      case LevelMode.Picture:
        this.map = Resources.Load<VisualWordMap>("LevelMaps/PictureMap");
        break;
      case LevelMode.Emoji:
        this.map = Resources.Load<VisualWordMap>("LevelMaps/EmojiMap");
        break;
    }

    this.LoadLevel();
  }

  private void LoadLevel() {
    switch (mode) {
      case LevelMode.Picture:
        this.level = LevelLoader.Load("Picture", this.map, GameState.currentLevel);
        break;
      case LevelMode.Emoji:
        this.level = LevelLoader.Load("Emoji", this.map, GameState.currentLevel);
        break;
    }

    Sprite[] sprites = this.level.currentPuzzle.sprites;
    // Calls Bind on the ISpriteBindingTarget components of the clues object, such as
    // QuadSpriteBinder or SpriteBinder.
    ExecuteEvents.Execute<ISpriteBindingTarget>(clues, null, delegate(ISpriteBindingTarget target, BaseEventData data) {
      target.Bind(sprites);
    });

    // The attribute is copied from the level so a correct guess raises the stat that this level
    // names.
    this.attribute = this.level.attribute;

    this.Reset();

    this.toolbar.UpdateAll();
    this.stats.UpdateStats();
  }

  /// <summary>
  /// Rebinds the current term to both the solution and the keypad, which starts the term over; both
  /// reset paths reuse this.
  /// </summary>
  private void Reset() {
    Term term = this.level.currentPuzzle.currentTerm;
    this.solution.Bind(term);
    this.keypad.Bind(term);
  }

  void OnKeypadClick(KeyController sender) {
    Debug.LogFormat("Clicked: {0}", sender.GetText());

    solution.FillSlot(sender.GetText());
  }

  void OnResetClick() {
    Reset();
  }

  void OnRevealClick() {
    // A hint is spent only when ClickFirst returns true for the next value.
    if (GameState.HasHints()) {
      string value = solution.GetNextValue();
      Debug.LogFormat("Reveal: {0}", value);

      if (keypad.ClickFirst(value)) {
        GameState.DecrementHints(1);
        this.toolbar.UpdateHints();
      }
    } else {
      this.shop.ShowOutOfHintsMessage();
    }
  }

  void OnSolutionGuess(string term) {
    // Match compares the guess with the term's KeyValue, so the guess must have no spaces or line
    // breaks and must have the same letter case.
    if (this.level.currentPuzzle.currentTerm.Match(term)) {
      Debug.LogFormat("Correct: {0}", term);

      GameState.IncrementScore(100);
      this.toolbar.UpdateScore();

      GameState.IncrementHints(1);
      this.toolbar.UpdateHints();

      GameState.IncrementAttribute(this.attribute);
      this.stats.UpdateStats();

      LevelController.RegisterLevelCompleteEvent();

      this.ending.UpdateResults();

      // Invoke finds the method by its name string, so renaming ShowEnding or ShowFail stops these
      // calls without a compile error.
      Invoke("ShowEnding", 0.75f);
    } else {
      Debug.LogFormat("Wrong: {0}", term);

      GameState.DecrementLives(1);
      this.toolbar.UpdateLives();

      LevelController.RegisterLevelFailedEvent();

      Invoke("ShowFail", 0.5f);
    }
  }

  void ShowEnding() {
    this.ending.Show();
  }

  void ShowFail() {
    this.fail.Show();
  }

  public void NextLevel() {
    this.ending.Close();

    // The rate prompt takes priority, so an interstitial ad plays only when no rate prompt is
    // shown and the level is 10 or higher.
    if (GameState.CanAskForRate()) {
      this.rate.Show();
    } else if (GameState.currentLevel >= 10) {
        AdManager.Instance.ShowInterstitial();
    }

    // The level count rises before LoadLevel so that the next map entry is loaded.
    GameState.IncrementLevel();
    this.LoadLevel();
  }

  public void ReplayLevel() {
    this.Reset();
    this.fail.Close();
  }

  private static void RegisterLevelCompleteEvent() {
    Analytics.CustomEvent("LevelComplete", new Dictionary<string, object>() {
      { "Level", GameState.currentLevel },
      { "Lives", GameState.currentLives },
      { "Hints", GameState.currentHints }
    });
  }

  private static void RegisterLevelFailedEvent() {
    Analytics.CustomEvent("LevelFailed", new Dictionary<string, object>() {
      { "Level", GameState.currentLevel }
    });
  }
}
