/*
 * Handles the two choices of a house-ad popup. Download marks the rating prompt complete, logs a
 * "HouseAd" analytics event with the ad unit, the choice and the platform, closes the popup and
 * then opens the Google Play store page. Dismiss only logs the event and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class HouseAdPopupController : MotionPopupController
{
	public string adUnit;
	public string appleStoreId;
	public string googlePlayId;
	public string amazonStoreId;
	public string windowsStoreId;
	public string windowsPhoneId;

	public void Execute()
	{
		Application.OpenURL(string.Format("market://details?id=com.selrirex.{0}", googlePlayId));
	}

	public void Download()
	{
		GameState.ConfirmRateComplete();
		RegisterHouseAdEvent(true);
		Close();
		// Invoke calls Execute by name after 0.15 seconds, so the store page opens after the close
		// has begun, and renaming Execute breaks this call.
		Invoke("Execute", 0.15f);
	}

	public void Dismiss()
	{
		RegisterHouseAdEvent(false);
		Close();
	}

	private void RegisterHouseAdEvent(bool download)
	{
		const string eventName = "HouseAd";
		var parameters = new Dictionary<string, object>();
		parameters.Add("AdUnit", adUnit);
		parameters.Add("Download", download);
		parameters.Add("Platform", Application.platform);

		Analytics.CustomEvent(eventName, parameters);
	}
}
