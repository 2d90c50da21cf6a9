using System;
using UnityEngine;
using SelriRex.Advertising;

/// <summary>
/// Base of the ad networks. AdManager asks for interstitials and the banner through the public
/// calls; a network fills the Do hooks, which do nothing by default, and reports back through the
/// Handle methods.
/// </summary>
public class AdController : MonoBehaviour
{
	public bool enableTesting;
	public bool enableLogging;

	[HideInInspector]
	public string adName;
	[HideInInspector]
	public bool rewarded;
	[HideInInspector]
	public Action onFinished;

	private bool bannerShown;
	private bool displayed;

	public void Init()
	{
		DoInit();
		DoLoadInterstitial();
	}

	/// <summary>
	/// Returns true when the network displayed the ad during the call; otherwise AdManager hands the
	/// same show to the next controller.
	/// </summary>
	public bool ShowInterstitial(bool rewarded, Action onFinished)
	{
		this.rewarded = rewarded;
		this.onFinished = onFinished;
		displayed = false;

		DoShowInterstitial(rewarded);

		return displayed;
	}

	/// <summary>
	/// Marks the banner as shown before asking the network, so a network that asks again from its
	/// loaded listener doesn't create a second banner.
	/// </summary>
	public void ShowBanner()
	{
		if (!bannerShown)
		{
			bannerShown = true;
			DoShowBanner();
		}
	}

	public void HideBanner()
	{
		if (bannerShown)
		{
			bannerShown = false;
			DoHideBanner();
		}
	}

	public void CloseInterstitial()
	{
		DoCloseInterstitial();
	}

	protected virtual void DoInit() {}

	protected virtual void DoLoadInterstitial() {}

	protected virtual void DoShowInterstitial(bool rewarded) {}

	protected virtual void DoCloseInterstitial() {}

	protected virtual void DoShowBanner() {}

	protected virtual void DoHideBanner() {}

	/// <summary>
	/// Loads the next interstitial once one is displayed.
	/// </summary>
	protected void HandleInsterstitialAdDisplayed()
	{
		displayed = true;
		Debug.LogFormat("Advertising: {0} interstitial displayed.", adName);
		DoLoadInterstitial();
	}

	protected void HandleInsterstitialAdFailed(string message)
	{
		Debug.LogWarningFormat("Advertising: {0} interstitial failed: {1}", adName, message);
	}

	protected void HandleBannerAdDisplayed()
	{
		Debug.LogFormat("Advertising: {0} banner displayed.", adName);
	}

	/// <summary>
	/// The next controller in AdManager's list shows the banner instead.
	/// </summary>
	protected void HandleBannerAdFailed(string message)
	{
		Debug.LogWarningFormat("Advertising: {0} banner failed: {1}", adName, message);
		bannerShown = false;
		AdManager.Instance.ShowBannerAfter(this);
	}
}
