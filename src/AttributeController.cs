/*
 * Shows one character attribute as a level label and a progress slider. UpdateAttribute reads the
 * matching counter from GameState, turns it into a level, and writes that level into both the
 * title and the slider.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttributeController : MonoBehaviour {
  /// <summary>
  /// Integer division makes every 3 points one level, so 8 points shows level 2.
  /// </summary>
  private const int LEVEL_RATE = 3;
  private const int LEVEL_CAP = 25;

  public LevelAttribute attribute;

  public string titleFormat;
  public Text title;
  public Slider progress;

  public void UpdateAttribute() {
    int level = 0;

    switch (attribute) {
      case LevelAttribute.Charisma:
      level = GameState.currentCharisma / LEVEL_RATE;
      break;
      case LevelAttribute.Constitution:
      level = GameState.currentConstitution / LEVEL_RATE;
      break;
      case LevelAttribute.Dexterity:
      level = GameState.currentDexterity / LEVEL_RATE;
      break;
      case LevelAttribute.Intelligence:
      level = GameState.currentIntelligence / LEVEL_RATE;
      break;
      case LevelAttribute.Strength:
      level = GameState.currentStrength / LEVEL_RATE;
      break;
      case LevelAttribute.Wisdom:
      level = GameState.currentWisdom / LEVEL_RATE;
      break;
    }

    this.title.text = string.Format(titleFormat, level);
    // The slider maximum is fixed at 25, so a level above 25 shows a full bar.
    this.progress.maxValue = LEVEL_CAP;
    this.progress.value = level;
  }
}
