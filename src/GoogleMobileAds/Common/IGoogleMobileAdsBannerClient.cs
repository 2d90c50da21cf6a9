/*
 * Platform banner operations: a view built from an ad unit id, size and position can be loaded
 * with a request, shown, hidden and destroyed.
 */
namespace GoogleMobileAds.Common
{
 using GoogleMobileAds.Api;
 internal interface IGoogleMobileAdsBannerClient
 {
  void CreateBannerView(string adUnitId,AdSize adSize,AdPosition position);
  void LoadAd(AdRequest request);
  void ShowBannerView();
  void HideBannerView();
  void DestroyBannerView();
 }
}
