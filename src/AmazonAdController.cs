/*
 * Wraps the Amazon Mobile Ads plugin as an AdController backend. DoInit picks the app key by
 * platform, applies the testing and logging flags and registers three plugin callbacks. Those
 * callbacks route each event by ad type to the base class's banner and interstitial handlers.
 * Interstitials are created by DoLoadInterstitial and shown only once the plugin reports them
 * ready. A banner is a floating ad placed according to bannerPosition, and the banner field holds
 * it between DoShowBanner and DoHideBanner.
 */
using UnityEngine;
using UnityEngine.UI;
using com.amazon.mas.cpt.ads;

public class AmazonAdController : AdController {

    /// <summary>
    /// The values run explicitly from 1 to 7. CUSTOM has no case in DoShowBanner, so such a banner
    /// keeps the Dock and HorizontalAlign that a new Placement starts with.
    /// </summary>
    public enum AdPosition
    {

        TOP_LEFT = 1, BOTTOM_LEFT = 2,
        TOP_CENTER = 3, BOTTOM_CENTER = 4,
        TOP_RIGHT = 5, BOTTOM_RIGHT = 6,
        CUSTOM = 7

    }


    public string androidAppKey;
    public string iOSAppKey;
    public AdPosition bannerPosition = AdPosition.TOP_CENTER;

    private IAmazonMobileAds amazonAds;

    /// <summary>
    /// Set by DoShowBanner and cleared by DoHideBanner, so it is null while no floating banner is
    /// up.
    /// </summary>
    private Ad banner;

    /// <summary>
    /// A dismissed banner goes to HandleBannerAdDisplayed, while a dismissed interstitial also
    /// settles any pending reward.
    /// </summary>
    void OnAdDismissed(Ad ad) {

        switch (ad.AdType) {
            case AdType.BANNER:
                HandleBannerAdDisplayed();
                break;
            case AdType.INTERSTITIAL : 
                HandleInterstitialAdDismissed();
                break;
        }
        
    }

    /// <summary>
    /// rewarded and onFinished come from AdController. The reward callback fires only after the
    /// display has been reported, and only for rewarded shows.
    /// </summary>
    void HandleInterstitialAdDismissed()
    {
        HandleInsterstitialAdDisplayed();
        if (rewarded && onFinished != null)
        {
            onFinished.Invoke();
        }

    }

    void OnAdFailedToLoad(Ad ad)
    {
        switch (ad.AdType)
        {
            case AdType.BANNER:
                HandleBannerAdFailed("Failed to load Amazon banner ad");
                break;
            case AdType.INTERSTITIAL:
                HandleInsterstitialAdFailed("Failed to load Amazon interstitial ad");
                break;
        }
    }

    /// <summary>
    /// A loaded banner is handed on to the base ShowBanner. A loaded interstitial needs nothing
    /// here, because DoShowInterstitial asks IsInterstitialAdReady itself.
    /// </summary>
    void OnAdLoaded(Ad ad) 
    {
        switch (ad.AdType)
        {
            case AdType.BANNER:
                ShowBanner();
                break;
            case AdType.INTERSTITIAL : break;
        }
    }

    protected override void DoInit() 
    {
        adName = "Amazon";
        amazonAds = AmazonMobileAdsImpl.Instance;
        // iOS players use iOSAppKey, and every other platform, the editor included, uses
        // androidAppKey.
        ApplicationKey appKey = new ApplicationKey
        {
            StringValue = Application.platform == RuntimePlatform.IPhonePlayer ? iOSAppKey : androidAppKey
        };
        amazonAds.SetApplicationKey(appKey);
        if (enableTesting) 
        {
            Debug.Log("Advertising: Requesting testing ads for Amazon");
            amazonAds.EnableTesting(new ShouldEnable() { BooleanValue = true });
        }
        if (enableLogging)
        {
            Debug.Log("Advertising: Requesting testing ads for Amazon");
            amazonAds.EnableLogging(new ShouldEnable() { BooleanValue = true });
        }
        amazonAds.AddAdFailedToLoadListener(new AdFailedToLoadDelegate(this.OnAdFailedToLoad));
        amazonAds.AddAdDismissedListener(new AdDismissedDelegate(this.OnAdDismissed));
        amazonAds.AddAdLoadedListener(new AdLoadedDelegate(this.OnAdLoaded));

    }

    protected override void DoLoadInterstitial() 
    {
        amazonAds.CreateInterstitialAd();
    }

    protected override void DoShowInterstitial(bool rewarded) {
        // If the interstitial is not ready yet, nothing is shown and no failure is reported.
        if (amazonAds.IsInterstitialAdReady().BooleanValue)
        {
            amazonAds.ShowInterstitialAd();
        }
    }

    protected override void DoShowBanner()
    {
        Placement placement = new Placement();
        placement.AdFit = AdFit.ALLOW_SOME_CLIPPING;
        switch (bannerPosition)
        {
            case AdPosition.TOP_LEFT:
                placement.Dock = Dock.TOP;
                placement.HorizontalAlign = HorizontalAlign.ALIGN_LEFT;
                break;
            case AdPosition.BOTTOM_LEFT:
                placement.Dock = Dock.BOTTOM;
                placement.HorizontalAlign = HorizontalAlign.ALIGN_LEFT;
                break;
            case AdPosition.TOP_CENTER:
                placement.Dock = Dock.TOP;
                placement.HorizontalAlign = HorizontalAlign.ALIGN_CENTER;
                break;
            case AdPosition.BOTTOM_CENTER:
                placement.Dock = Dock.BOTTOM;
                placement.HorizontalAlign = HorizontalAlign.ALIGN_CENTER;
                break;
            case AdPosition.TOP_RIGHT:
                placement.Dock = Dock.TOP;
                placement.HorizontalAlign = HorizontalAlign.ALIGN_RIGHT;
                break;
            case AdPosition.BOTTOM_RIGHT:
                placement.Dock = Dock.BOTTOM;
                placement.HorizontalAlign = HorizontalAlign.ALIGN_RIGHT;
                break;
        }
        // A new floating banner is created on every call, and it replaces whatever reference
        // banner held before.
        banner = amazonAds.CreateFloatingBannerAd(placement);
        amazonAds.LoadAndShowFloatingBannerAd(banner);
    }

    protected override void DoHideBanner()
    {
        amazonAds.CloseFloatingBannerAd(banner);
        // Clearing the reference means the next DoShowBanner starts from a freshly created ad.
        banner = null;
    }

}
