/*
 * Contract for app code that checks SKUs, receives finished purchases and supplies an Android
 * public key.
 */
namespace GoogleMobileAds.Api
{
 public interface IInAppPurchaseHandler
 {
  void OnInAppPurchaseFinished(IInAppPurchaseResult result);
  bool IsValidPurchase(string sku);
  string AndroidPublicKey{get;}
 }
}
