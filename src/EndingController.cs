/*
 * Fills the ending popup with the current puzzle's plain solution and the icon for the level's
 * attribute, using the sprites held by StatsController. The popup opens and closes through an
 * open/close motion. Show makes the CanvasGroup visible and clickable, while only AfterMotion
 * hides it again and deactivates the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndingController : PopupController
{
	public LevelController level;
	public StatsController stats;
	public Text solution;
	public Image attributeIcon;
	public EMOpenCloseMotion motion;

	public void UpdateResults()
	{
		solution.text = level.level.currentPuzzle.currentTerm.PlainValue;

		// attributeIcon is optional, and an attribute outside the six cases leaves the previous
		// sprite in place.
		if (attributeIcon)
		{
			switch (level.attribute)
			{
				case LevelAttribute.Charisma:
					attributeIcon.sprite = stats.charisma;
					break;

				case LevelAttribute.Constitution:
					attributeIcon.sprite = stats.constitution;
					break;

				case LevelAttribute.Dexterity:
					attributeIcon.sprite = stats.dexterity;
					break;

				case LevelAttribute.Intelligence:
					attributeIcon.sprite = stats.intelligence;
					break;

				case LevelAttribute.Strength:
					attributeIcon.sprite = stats.strength;
					break;

				case LevelAttribute.Wisdom:
					attributeIcon.sprite = stats.wisdom;
					break;
			}
		}
	}

	public override void Show()
	{
		base.Show();
		CanvasGroup group = GetComponent<CanvasGroup>();
		group.alpha = 1f;
		group.blocksRaycasts = true;
		motion.Open(false);
	}

	public override void Close()
	{
		// This only starts the closing motion, so the popup stays active and visible until
		// AfterMotion is called.
		motion.Close();
	}

	public void AfterMotion()
	{
		CanvasGroup group = GetComponent<CanvasGroup>();
		group.alpha = 0f;
		group.blocksRaycasts = false;
		base.Close();
	}
}
