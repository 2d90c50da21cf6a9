// Stand-in for the Amazon Mobile Ads service (com.amazon.mas.cpt.ads), with the names as
// AmazonAdController spells them. Each caller of Instance gets its own ad session: creating an
// ad raises its loaded listener (its failed one while noFill is set), and showing it prints the
// ad and raises its dismissed listener.
using System;
using System.Collections.Generic;

namespace com.amazon.mas.cpt.ads
{
	public enum AdType
	{
		BANNER, INTERSTITIAL
	}

	public enum AdFit
	{
		FIT_SCREEN_WIDTH, FIT_AD_SIZE, ALLOW_SOME_CLIPPING
	}

	public enum Dock
	{
		TOP, BOTTOM
	}

	public enum HorizontalAlign
	{
		ALIGN_LEFT, ALIGN_CENTER, ALIGN_RIGHT
	}

	public class Ad
	{
		public AdType AdType;
	}

	public class Placement
	{
		public AdFit AdFit;
		public Dock Dock;
		public HorizontalAlign HorizontalAlign;
	}

	public class ApplicationKey
	{
		public string StringValue;
	}

	public class ShouldEnable
	{
		public bool BooleanValue;
	}

	public class IsReady
	{
		public bool BooleanValue;
	}

	public delegate void AdLoadedDelegate(Ad ad);
	public delegate void AdFailedToLoadDelegate(Ad ad);
	public delegate void AdDismissedDelegate(Ad ad);

	public interface IAmazonMobileAds
	{
		void SetApplicationKey(ApplicationKey applicationKey);
		void EnableTesting(ShouldEnable shouldEnable);
		void EnableLogging(ShouldEnable shouldEnable);
		void AddAdLoadedListener(AdLoadedDelegate responseDelegate);
		void AddAdFailedToLoadListener(AdFailedToLoadDelegate responseDelegate);
		void AddAdDismissedListener(AdDismissedDelegate responseDelegate);
		void CreateInterstitialAd();
		IsReady IsInterstitialAdReady();
		void ShowInterstitialAd();
		Ad CreateFloatingBannerAd(Placement placement);
		void LoadAndShowFloatingBannerAd(Ad ad);
		void CloseFloatingBannerAd(Ad ad);
	}

	public class AmazonMobileAdsImpl : IAmazonMobileAds
	{
		/// <summary>For tests: the network has no ad to fill a request.</summary>
		public static bool noFill;

		private readonly List<AdLoadedDelegate> loaded = new List<AdLoadedDelegate>();
		private readonly List<AdFailedToLoadDelegate> failed = new List<AdFailedToLoadDelegate>();
		private readonly List<AdDismissedDelegate> dismissed = new List<AdDismissedDelegate>();
		private bool interstitialReady;

		public static IAmazonMobileAds Instance
		{
			get { return new AmazonMobileAdsImpl(); }
		}

		/// <summary>
		/// The key, testing and logging settings are ignored in this stub, so ads fill the same way
		/// whatever is passed; the real service applies them to its ad requests.
		/// </summary>
		public void SetApplicationKey(ApplicationKey applicationKey)
		{
		}

		public void EnableTesting(ShouldEnable shouldEnable)
		{
		}

		public void EnableLogging(ShouldEnable shouldEnable)
		{
		}

		public void AddAdLoadedListener(AdLoadedDelegate responseDelegate)
		{
			loaded.Add(responseDelegate);
		}

		public void AddAdFailedToLoadListener(AdFailedToLoadDelegate responseDelegate)
		{
			failed.Add(responseDelegate);
		}

		public void AddAdDismissedListener(AdDismissedDelegate responseDelegate)
		{
			dismissed.Add(responseDelegate);
		}

		private void Fill(Ad ad)
		{
			foreach (var listener in noFill ? (IEnumerable<Delegate>)failed : loaded)
			{
				listener.DynamicInvoke(ad);
			}
		}

		public void CreateInterstitialAd()
		{
			interstitialReady = !noFill;
			Fill(new Ad { AdType = AdType.INTERSTITIAL });
		}

		public IsReady IsInterstitialAdReady()
		{
			return new IsReady { BooleanValue = interstitialReady };
		}

		public void ShowInterstitialAd()
		{
			Console.WriteLine("[Ad] Amazon interstitial");
			interstitialReady = false;
			foreach (var listener in dismissed.ToArray())
			{
				listener(new Ad { AdType = AdType.INTERSTITIAL });
			}
		}

		public Ad CreateFloatingBannerAd(Placement placement)
		{
			return new Ad { AdType = AdType.BANNER };
		}

		public void LoadAndShowFloatingBannerAd(Ad ad)
		{
			if (!noFill)
			{
				Console.WriteLine("[Ad] Amazon banner shown");
			}

			Fill(ad);
		}

		public void CloseFloatingBannerAd(Ad ad)
		{
			Console.WriteLine("[Ad] Amazon banner hidden");
		}
	}
}
