/// <summary>
/// Holds banner and interstitial switches, off and on by default respectively.
/// </summary>
public class AppleAdController : AdController
{

    public bool enableBanner = false;
    public bool enableInterstitial = true;

}
