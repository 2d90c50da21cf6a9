/*
 * Acts as a keypad key or solution slot with three modes: Enabled shows the key sprite and text
 * and takes clicks, Disabled shows them without clicks, and Hidden shows the slot sprite with no
 * visible text. A click notifies the nearest IKeypadClickHandler found from this object upward,
 * then hides the key.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class KeyController : MonoBehaviour
{
	public Sprite key;
	public Sprite slot;
	public KeyMode mode;

	private Text text;
	private Image image;
	private Button button;
	
	private void Awake()
	{
		text = GetComponentInChildren<Text>();
		image = GetComponent<Image>();
		button = GetComponent<Button>();
	}

	/// <param name="value">Value to be displayed on the key; pass null to clear the text</param>
	public void ChangeMode(KeyMode mode, string value = null)
	{
		this.mode = mode;
		switch (mode)
		{
			case KeyMode.Enabled:
				image.sprite = key;
				button.enabled = true;
				text.enabled = true;
				text.text = value;
				break;

			case KeyMode.Disabled:
				image.sprite = key;
				button.enabled = false;
				text.enabled = true;
				text.text = value;
				break;

			case KeyMode.Hidden:
				image.sprite = slot;
				button.enabled = false;
				text.enabled = false;
				// Hidden still stores the value, so GetText returns it even though it is not
				// shown. SolutionController reads its expected letters this way.
				text.text = value;
				break;
		}
	}

	public string GetText()
	{
		return text.text;
	}

	public void Click()
	{
		ExecuteEvents.ExecuteHierarchy<IKeypadClickHandler>(gameObject, null, (h, e) => h.OnKeypadClick(this));

		// Automatically hide the key so it can't be reused.
		ChangeMode(KeyMode.Hidden);
	}

}
