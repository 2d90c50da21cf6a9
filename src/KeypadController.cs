using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class KeypadController : MonoBehaviour, IKeypadClickHandler, ITermBindingTarget
{
	/// <summary>
	/// A 3 x 8 grid gives 24 cells. Two are reserved for reset and reveal, which leaves 22 letter
	/// keys.
	/// </summary>
	private const int KEYPAD_ROWS = 3;
	private const int KEYPAD_COLS = 8;
	private const int RESERVED_KEYS = 2;
	private const int TOTAL_KEYS = KEYPAD_ROWS * KEYPAD_COLS;
	private const int AVAILABLE_KEYS = TOTAL_KEYS - RESERVED_KEYS;

	public Action<KeyController> OnClick;
	public Action OnResetClick;
	public Action OnRevealClick;
	public GameObject keyPrefab;
	public GameObject resetPrefab;
	public GameObject revealPrefab;
	public AudioSource keySound;

	/// <summary>
	/// Rebuilds the keypad. The term's letters sit in random cells and random letters fill the
	/// rest.
	/// </summary>
	public void Bind(Term term)
	{
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}

		var group = new GameObject[KEYPAD_ROWS][];
		for (var r = 0; r < KEYPAD_ROWS; r++)
		{
			group[r] = new GameObject[KEYPAD_COLS];
		}

		// Prepare the units and positions from which we'll choose.
		var units = new System.Collections.Generic.List<int>(AVAILABLE_KEYS);
		for (var u = 0; u < AVAILABLE_KEYS; u++)
		{
			units.Add(u);
		}

		// Collect the solution key ahead of time.
		var value = term.KeyValue;
		// Solution letters are placed first, so all of them get a cell. Letters beyond the 22nd
		// are dropped.
		for (var c = 0; c < value.Length; c++)
		{
			if (units.Any())
			{
				// Take a random unit from the available units, noting the position it occupied.
				var i = UnityEngine.Random.Range(0, units.Count);
				var u = units[i];
				// For example, unit 13 gives row 13 / 8 = 1 and column 13 % 8 = 5.
				var r = u / KEYPAD_COLS;
				var col = u % KEYPAD_COLS;

				var go = Instantiate(keyPrefab);
				var key = go.GetComponent<KeyController>();
				key.ChangeMode(KeyMode.Enabled, value[c].ToString());

				group[r][col] = go;
				units.RemoveAt(i);
			}
			else
			{
				break;
			}
		}

		// Collect additional, random keys.
		var dictionary = DictionaryLoader.Load();
		// Asks for 22 letters, but only as many keys are made as there are free units left.
		var moreValue = dictionary.GetRandomString(AVAILABLE_KEYS);
		for (var c = 0; c < moreValue.Length; c++)
		{
			if (units.Any())
			{
				// Take a random unit from the available units, noting the position it occupied.
				var i = UnityEngine.Random.Range(0, units.Count);
				var u = units[i];
				var r = u / KEYPAD_COLS;
				var col = u % KEYPAD_COLS;

				var go = Instantiate(keyPrefab);
				var key = go.GetComponent<KeyController>();
				key.ChangeMode(KeyMode.Enabled, moreValue[c].ToString());

				group[r][col] = go;
				units.RemoveAt(i);
			}
			else
			{
				break;
			}
		}

		// Assign the parent keys.
		for (var r = 0; r < group.Length; r++)
		{
			for (var c = 0; c < group[r].Length; c++)
			{
				var unit = group[r][c];
				if (unit)
				{
					unit.transform.SetParent(gameObject.transform, false);
				}
			}
		}

		// Insert the special controls.
		var resetGo = Instantiate(resetPrefab);
		var resetButton = resetGo.GetComponent<Button>();
		resetButton.onClick.AddListener(Reset);
		resetGo.transform.SetParent(gameObject.transform, false);

		var revealGo = Instantiate(revealPrefab);
		var revealButton = revealGo.GetComponent<Button>();
		revealButton.onClick.AddListener(Reveal);
		revealGo.transform.SetParent(gameObject.transform, false);
	}

	public void OnKeypadClick(KeyController sender)
	{
		// The sound plays only while audio is on.
		if (!AudioListener.pause)
		{
			keySound.Play();
		}

		if (OnClick != null)
		{
			OnClick(sender);
		}
	}

	/// <summary>
	/// Clicks the first available key matching the requested value; invisible/disabled keys will be skipped.
	/// </summary>
	/// <returns>true if a key was clicked; otherwise, false</returns>
	public bool ClickFirst(string value)
	{
		// With duplicate letters, the first enabled key in hierarchy order is clicked.
		var key = GetComponentsInChildren<KeyController>()
			.Where(k => k.GetText() == value && k.mode == KeyMode.Enabled)
			.FirstOrDefault();

		if (key)
		{
			key.Click();
			return true;
		}
		else
		{
			return false;
		}
	}

	public void Reset()
	{
		if (OnResetClick != null)
		{
			OnResetClick();
		}
	}

	public void Reveal()
	{
		if (OnRevealClick != null)
		{
			OnRevealClick();
		}
	}

}
