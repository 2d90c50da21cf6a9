/*
 * Copies score, lives, hints and the level number from GameState into optional labels and sets the
 * icon for the level's attribute. Any unset field is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsController : MonoBehaviour
{
	public LevelController level;
	public Text score;
	public Text lives;
	public Text hints;
	public Text levelLabel;
	public Image attribute;
	public Sprite strength;
	public Sprite dexterity;
	public Sprite constitution;
	public Sprite intelligence;
	public Sprite wisdom;
	public Sprite charisma;

	public void UpdateStats()
	{
		if(score)
		{
			score.text = GameState.GetDisplayScore();
		}

		if(lives)
		{
			lives.text = GameState.GetDisplayLives();
		}

		if(hints)
		{
			hints.text = GameState.GetDisplayHints();
		}

		if(levelLabel)
		{
			levelLabel.text = GameState.currentLevel.ToString();
		}

		if(attribute)
		{
			// Reads level.attribute, so level must be set whenever attribute is. An attribute
			// outside the six cases keeps the previous sprite.
			switch (level.attribute)
			{
				case LevelAttribute.Charisma:
					attribute.sprite = charisma;
					break;

				case LevelAttribute.Constitution:
					attribute.sprite = constitution;
					break;

				case LevelAttribute.Dexterity:
					attribute.sprite = dexterity;
					break;

				case LevelAttribute.Intelligence:
					attribute.sprite = intelligence;
					break;

				case LevelAttribute.Strength:
					attribute.sprite = strength;
					break;

				case LevelAttribute.Wisdom:
					attribute.sprite = wisdom;
					break;
			}
		}
	}
}
