/*
 * Rating prompt that shows the app name when opened. ChooseYes records the answer, marks rating
 * complete, logs a "Rate" event with the current level, closes the popup and opens the Google Play
 * page. ChooseNo only records, logs and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class RatePopupController : MotionPopupController
{
	public string appName;
	public Text description;
	public bool chooseYes;
	public string appleStoreId;
	public string googlePlayId;
	public string amazonStoreId;
	public string windowsStoreId;
	public string windowsPhoneId;

	public void Execute()
	{
		Application.OpenURL(string.Format("market://details?id=com.selrirex.{0}", googlePlayId));
	}

	public override void Show()
	{
		base.Show();
		description.text = appName;
	}

	public void ChooseYes()
	{
		chooseYes = true;
		GameState.ConfirmRateComplete();
		RegisterRateEvent(true);
		Close();
		// Invoke calls Execute by name after 0.25 seconds, so renaming Execute breaks this delayed
		// call.
		Invoke("Execute", 0.25f);
	}

	public void ChooseNo()
	{
		chooseYes = false;
		RegisterRateEvent(false);
		Close();
	}

	private void RegisterRateEvent(bool liked)
	{
		const string eventName = "Rate";
		var parameters = new Dictionary<string, object>();
		parameters.Add("Liked", liked);
		parameters.Add("Level", GameState.currentLevel);

		Analytics.CustomEvent(eventName, parameters);
	}
}
