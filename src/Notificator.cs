/*
 * Shows a message through an open motion and ignores empty strings. Its sound hooks play only
 * while the audio listener is not paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notificator : MonoBehaviour
{
	public AudioSource soundIn;
	public AudioSource soundOut;
	public EMOpenCloseMotion motion;

	public void Show(string message)
	{
		if (message != string.Empty)
		{
			GetComponentInChildren<Text>().text = message;
			motion.Open(false);
		}
	}

	public void PlaySoundIn()
	{
		if (!AudioListener.pause)
		{
			soundIn.Play();
		}
	}

	public void PlaySoundOut()
	{
		if (!AudioListener.pause)
		{
			soundOut.Play();
		}
	}
}
