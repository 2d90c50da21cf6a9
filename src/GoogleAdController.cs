/*
 * Interstitials are created fresh by DoLoadInterstitial with four event handlers attached, then
 * loaded. DoShowInterstitial shows one only if it has already loaded, and DoCloseInterstitial
 * releases it. Banners start loading in DoShowBanner and show themselves from the AdLoaded
 * handler, which then reports the display to the base class. Interstitial failures, opens and
 * closes feed the base class's interstitial reporting and the reward callback.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

/// <summary>
/// Google Mobile Ads backend. The enable flags gate every load, show and hide, and the unit ids are
/// the iOS ones on iOS and the Android ones elsewhere.
/// </summary>
public class GoogleAdController : AdController {

    public string androidInterstitialId;
    public string androidBannerId;
    public string iOSInterstitialId;
    public string iOSBannerId;
    public bool enableBanner = true;
    public bool enableInterstitial = true;

    string interstitialUnitId;
    string bannerUnitId;

    private InterstitialAd interstitial;
    private BannerView banner;

    protected override void DoInit()
    {
        // Unit ids are resolved once here, so changing the public id fields after DoInit has no
        // effect.
        interstitialUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? iOSInterstitialId : androidInterstitialId;
        bannerUnitId = Application.platform == RuntimePlatform.IPhonePlayer ? iOSBannerId : androidBannerId;
        adName = "Google";
    }

    protected override void DoLoadInterstitial() 
    {
        if (enableInterstitial)
        {

            // A new InterstitialAd is built on each call, so the handlers are attached to that
            // instance only.
            interstitial = new InterstitialAd(interstitialUnitId);
            interstitial.AdFailedToLoad += interstitial_AdFailedToLoad;
            interstitial.AdLoaded += interstitial_AdLoaded;
            interstitial.AdClosed += interstitial_AdClosed;
            interstitial.AdOpened += interstitial_AdOpened;
            interstitial.LoadAd(createAdRequest());
        }
        else
        {
            Debug.Log("Advertising: Interstitial not enabled.");
        }

    }

    protected override void DoShowBanner()
    {
        if (enableBanner)
        {
            // The banner is always SmartBanner size at the top of the screen. This controller
            // calls Show only from banner_AdLoaded.
            banner = new BannerView(bannerUnitId, AdSize.SmartBanner, AdPosition.Top);
            banner.AdLoaded += banner_AdLoaded;
            banner.AdFailedToLoad += banner_AdFailedToLoad;
            banner.LoadAd(createAdRequest());
        }
    }

    protected override void DoHideBanner()
    {
        // Destroy releases the BannerView. The next DoShowBanner creates a new one.
        if (enableBanner && banner != null)
        {
            banner.Destroy();
            banner = null;
        }
    }

    protected override void DoShowInterstitial(bool rewarded)
    {
        if (!enableInterstitial)
        {
            Debug.Log("Advertising: Interstitial not enabled.");
            return;
        }
        // Assumes DoLoadInterstitial has run since the last DoCloseInterstitial; otherwise
        // interstitial is null here.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            Debug.LogWarning("Advertising: Google interstitial not loaded.");
        }
    }

    protected override void DoCloseInterstitial()
    {
        if (enableInterstitial && interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
        }     
    }

    // BANNER HANDLERS ///////////////////

    private void banner_AdLoaded(object sender, EventArgs e)
    {
        // Show runs before HandleBannerAdDisplayed, so the report follows the banner being made
        // visible.
        banner.Show();
        HandleBannerAdDisplayed();
    }

    void banner_AdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        HandleBannerAdFailed(e.Message);
    }

    // INTERSTITIAL HANDLERS ///////////////////

    void interstitial_AdLoaded(object sender, EventArgs e)
    {
        Debug.LogWarning("Advertising: Google interstitial loaded.");
    }

    void interstitial_AdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        HandleInsterstitialAdFailed(e.Message);
    }
    
    void interstitial_AdOpened(object sender, EventArgs e)
    {
        HandleInsterstitialAdDisplayed();
    }

    void interstitial_AdClosed(object sender, EventArgs e)
    {
        // The reward is granted on close, not on open, so a rewarded callback comes only after the
        // player leaves the ad.
        if (rewarded && onFinished != null)
        {
            onFinished.Invoke();
        }
    }

    AdRequest createAdRequest()
    {
        AdRequest.Builder request = new AdRequest.Builder();
        // Every request carries the SIMULATOR test device, the keyword game and the child-directed
        // tag, whatever the flags say.
        request.AddTestDevice("SIMULATOR").AddKeyword("game").TagForChildDirectedTreatment(true);
        if (enableTesting)
        {
            // Testing adds a second test device id on top of SIMULATOR.
            request.AddTestDevice("YOUR_TEST_DEVICE_ID");
            Debug.Log("Advertising: Requesting testing ads for Google");
        }
        
        return request.Build();
    }

}
