/*
 * Internal relay for purchase completion and SKU checks, matching IInAppPurchaseHandler's two
 * methods.
 */
namespace GoogleMobileAds.Common
{
 using GoogleMobileAds.Api;
 internal interface IInAppPurchaseListener
 {
  void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);
  bool FireIsValidPurchase(string sku);
 }
}
