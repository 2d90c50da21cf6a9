/*
 * Shows the on or off button for the saved audio setting and pauses the audio listener while audio
 * is off. Toggle saves the choice to PlayerPrefs, and Start reads it back, defaulting to on.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioToggle : MonoBehaviour
{
	public Button onButton;
	public Button offButton;

	private void Start()
	{
		Refresh(PlayerPrefs.GetInt("AudioIsOn", 1) == 1);
	}

	public void Toggle(bool isOn)
	{
		Refresh(isOn);
		PlayerPrefs.SetInt("AudioIsOn", isOn ? 1 : 0);
		PlayerPrefs.Save();
	}

	private void Refresh(bool isOn)
	{
		if (isOn)
		{
			onButton.gameObject.SetActive(true);
			offButton.gameObject.SetActive(false);
		}
		else
		{
			onButton.gameObject.SetActive(false);
			offButton.gameObject.SetActive(true);
		}

		AudioListener.pause = !isOn;
	}
}
