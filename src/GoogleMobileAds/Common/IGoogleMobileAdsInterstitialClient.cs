/*
 * Platform interstitial operations: create from an ad unit id, load a request, report whether it
 * is loaded, show, destroy, and take a purchase listener with an Android public key.
 */
namespace GoogleMobileAds.Common
{
 using GoogleMobileAds.Api;
 internal interface IGoogleMobileAdsInterstitialClient
 {
  void CreateInterstitialAd(string adUnitId);
  void LoadAd(AdRequest request);
  bool IsLoaded();
  void ShowInterstitial();
  void DestroyInterstitial();
  void SetInAppPurchaseParams(IInAppPurchaseListener listener,string androidPublicKey);
 }
}
