/*
 * Screen anchor points for a banner view, passed when one is created.
 */
namespace GoogleMobileAds.Api
{
 public enum AdPosition
 {
  Top,Bottom,TopLeft,TopRight,BottomLeft,BottomRight
 }
}
