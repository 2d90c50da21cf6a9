// Stand-in for the Google Mobile Ads service (GoogleMobileAds.Api's ads; the rest of that library
// is in src/): loading fills at once and raises AdLoaded, or AdFailedToLoad while AdRequest.noFill
// is set; Show prints the ad and raises AdOpened then AdClosed.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		/// <summary>For tests: the network has no ad to fill a request.</summary>
		public static bool noFill;

		public class Builder
		{
			private readonly List<string> parts = new List<string>();

			public Builder AddTestDevice(string deviceId)
			{
				parts.Add(deviceId);
				return this;
			}

			public Builder AddKeyword(string keyword)
			{
				parts.Add(keyword);
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}

		internal static void Fill(object ad, EventHandler<EventArgs> loaded, EventHandler<AdFailedToLoadEventArgs> failed)
		{
			if (noFill)
			{
				failed?.Invoke(ad, new AdFailedToLoadEventArgs { Message = "No fill" });
			}
			else
			{
				loaded?.Invoke(ad, EventArgs.Empty);
			}
		}
	}

	public class InterstitialAd
	{
		private bool loaded;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = !AdRequest.noFill;
			AdRequest.Fill(this, AdLoaded, AdFailedToLoad);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			Console.WriteLine("[Ad] Google interstitial");
			loaded = false;
			AdOpened?.Invoke(this, EventArgs.Empty);
			AdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			loaded = false;
		}
	}

	public class BannerView
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
		}

		public void LoadAd(AdRequest request)
		{
			AdRequest.Fill(this, AdLoaded, AdFailedToLoad);
		}

		public void Show()
		{
			Console.WriteLine("[Ad] Google banner shown");
		}

		public void Destroy()
		{
			Console.WriteLine("[Ad] Google banner destroyed");
		}
	}
}
