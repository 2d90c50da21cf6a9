/*
 * Builds the answer area from a term: one row per CharMap token, one hidden slot per non-space
 * character holding the expected letter, and a spacer for each space. FillSlot fills the slots
 * left to right. When the last slot is filled, it joins the slot texts and passes the guess to
 * OnGuess. GetNextValue returns the expected letter of the next empty slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Text;

public class SolutionController : MonoBehaviour, ITermBindingTarget
{
	public Action<string> OnGuess;
	public GameObject rowPrefab;
	public GameObject slotPrefab;
	public GameObject spacerPrefab;

	private List<KeyController> slots;
	private int slotIndex;

	public void Bind(Term term)
	{
		foreach (Transform child in transform)
		{
			Destroy(child.gameObject);
		}

		slots = new List<KeyController>();
		// Destroy takes effect at the end of the frame, so old rows still exist briefly beside the
		// new ones.
		slotIndex = 0;

		foreach (var token in term.CharMap)
		{
			var row = Instantiate(rowPrefab);
			foreach (Transform child in row.transform)
			{
				Destroy(child.gameObject);
			}

			row.transform.SetParent(gameObject.transform, false);
			row.GetComponent<HorizontalLayoutGroup>().enabled = true;

			foreach (char c in token)
			{
				if (c != ' ')
				{
					var go = Instantiate(slotPrefab);
					go.transform.SetParent(row.transform, false);

					var slot = go.GetComponent<KeyController>();
					slot.ChangeMode(KeyMode.Hidden, c.ToString());
					slots.Add(slot);
				}
				else
				{
					var spacer = Instantiate(spacerPrefab);
					spacer.transform.SetParent(row.transform, false);
				}
			}
		}
	}

	public void FillSlot(string value)
	{
		if (slotIndex < slots.Count)
		{
			// Filling a slot overwrites its expected letter with the entered value. If "A" was
			// expected and "B" is entered, the guess carries "B". Once every slot is filled,
			// further calls do nothing.
			slots[slotIndex].ChangeMode(KeyMode.Disabled, value);
			slotIndex++;

			if (slotIndex == slots.Count)
			{
				if (OnGuess != null)
				{
					var builder = new StringBuilder(slots.Count);
					foreach (var slot in slots)
					{
						builder.Append(slot.GetText());
					}

					OnGuess(builder.ToString());
				}
			}
		}
	}

	public string GetNextValue()
	{
		if(slotIndex < slots.Count)
		{
			return slots[slotIndex].GetText();
		}
		else
		{
			return null;
		}
	}
}
