/*
 * Ad lifecycle events: load, load failure with a message, open, closing, close and leaving the
 * app.
 */
namespace GoogleMobileAds.Common
{
 internal interface IAdListener
 {
  void FireAdLoaded();
  void FireAdFailedToLoad(string message);
  void FireAdOpened();
  void FireAdClosing();
  void FireAdClosed();
  void FireAdLeftApplication();
 }
}
