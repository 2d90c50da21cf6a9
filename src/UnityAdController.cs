/*
 * Plays Unity Ads videos as interstitials, using the rewardedVideo placement for rewarded shows
 * and the default placement otherwise. While a video plays, WaitForAd freezes game time.
 * AdCallback turns each result into a displayed, rewarded or failed report.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class UnityAdController : AdController {

    /// <summary>
    /// Built in DoInit only when Advertisement.isSupported; otherwise it stays null.
    /// </summary>
    ShowOptions options;

    private void AdCallback(ShowResult result)
        
    {
        switch (result)
        {       
        // A skipped video counts as displayed but grants no reward.
        case ShowResult.Skipped:
            HandleInsterstitialAdDisplayed();
            break;
        case ShowResult.Finished:
            HandleInsterstitialAdDisplayed();
            if (rewarded && onFinished != null)
            {
                onFinished.Invoke();
            }
            break;
        case ShowResult.Failed:
            HandleInsterstitialAdFailed("Unity ad failed");
            break;
        }
    }

    protected override void DoInit()
    {
        adName = "Unity";
        if (Advertisement.isSupported)
        {
            options = new ShowOptions();
            options.resultCallback = AdCallback;
            if (enableLogging)
            {
                Advertisement.debugLevel = Advertisement.DebugLevel.Info;
            }
            if (enableTesting)
            {
                Debug.Log("Advertising: Requesting testing ads for Unity");
            }
        }
    }

    protected override void DoShowInterstitial(bool rewarded)
    {
        string zone = rewarded ? "rewardedVideo" : null;
        // check if video is ready
        if (Advertisement.IsReady(zone))
        {
            Advertisement.Show(zone, options);
            StartCoroutine(WaitForAd());
        }
        else
        {
            Debug.LogWarning("Advertising: Unity ad not ready.");
        }
    }

    IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        // Waiting one frame gives the ad a chance to start before isShowing is polled.
        yield return null;

        while (Advertisement.isShowing)
        {
            yield return null;
        }
        // Restores the time scale saved before pausing, for example 1 if the game was running at
        // normal speed.
        Time.timeScale = currentTimeScale;
    }

    protected override void DoShowBanner()
    {
        // Banners always fail at once, and no request is made.
        HandleBannerAdFailed("UnityAds doesn't support banners");
    }
}
