namespace SelriRex.Advertising
{
	using System;
	using UnityEngine;

	/// <summary>
	/// Serves the scene's ads through an ordered list of networks: each show goes down the list until
	/// one network displays it.
	/// </summary>
	public class AdManager : MonoBehaviour
	{
		public static AdManager Instance;

		public AdController[] controllers;

		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Every network is initialised, and the first one shows the banner.
		/// </summary>
		private void Start()
		{
			foreach (var controller in controllers)
			{
				controller.Init();
			}

			if (controllers.Length > 0)
			{
				controllers[0].ShowBanner();
			}
		}

		private void OnDestroy()
		{
			foreach (var controller in controllers)
			{
				controller.HideBanner();
				controller.CloseInterstitial();
			}
		}

		public void ShowInterstitial()
		{
			Show(false, null);
		}

		/// <summary>
		/// The network that displays the ad pays onFinished when the player finishes it; pass null for
		/// no reward.
		/// </summary>
		public void ShowRewardedInterstitial(Action onFinished)
		{
			Show(true, onFinished);
		}

		private void Show(bool rewarded, Action onFinished)
		{
			foreach (var controller in controllers)
			{
				if (controller.ShowInterstitial(rewarded, onFinished))
				{
					return;
				}
			}

			Debug.LogWarning("Advertising: no network displayed the ad.");
		}

		public void ShowBannerAfter(AdController failed)
		{
			var next = Array.IndexOf(controllers, failed) + 1;
			if (next > 0 && next < controllers.Length)
			{
				controllers[next].ShowBanner();
			}
		}
	}
}
