/*
 * Shares text through an Android send intent started from Unity's current activity, where subject
 * and text are format strings whose {0} becomes the current level. The isProcessing flag stops a
 * second share from starting while one runs, and in the editor no intent is built. LikeTask opens
 * url.
 */
using UnityEngine;
using System.Collections;

public class ShareConnector : MonoBehaviour
{
	public string url;
	public string subject = string.Empty;
	public string text = string.Empty;
	private bool isProcessing = false;

	private IEnumerator ShareScreenshot()
	{
		isProcessing = true;
		yield return new WaitForEndOfFrame();

		if (!Application.isEditor)
		{
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			// With text "Reached level {0}" and currentLevel 12, the shared text becomes "Reached
			// level 12".
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), string.Format(text, GameState.currentLevel));
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), string.Format(subject, GameState.currentLevel));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");

			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call("startActivity", intentObject);
		}

		isProcessing = false;
	}

	public void ShareTask()
	{
		if (!isProcessing)
		{
			StartCoroutine(ShareScreenshot());
		}
	}

	public void LikeTask()
	{
		Application.OpenURL(url);
	}
}
