// Stand-in for the Unity Ads service (UnityEngine.Advertisements): supported and ready; Show
// prints the ad and reports Finished, or Failed while noFill is set.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed, Skipped, Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public enum DebugLevel
		{
			None, Error, Warning, Info, Debug
		}

		/// <summary>For tests: the network has no ad to fill a show.</summary>
		public static bool noFill;
		public static DebugLevel debugLevel;

		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isShowing
		{
			get { return false; }
		}

		public static bool IsReady(string placementId)
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			if (!noFill)
			{
				Console.WriteLine("[Ad] Unity " + (placementId ?? "video"));
			}

			if (options != null && options.resultCallback != null)
			{
				options.resultCallback(noFill ? ShowResult.Failed : ShowResult.Finished);
			}
		}
	}
}
