/*
 * Checks how ads fall back across networks, from start to finish. Each test sets which networks
 * have no fill through the static noFill flags, moves through the screens with GameTest's taps,
 * and reads the ad lines printed to the captured console output. House ads are checked by the
 * clones that appear under the canvas.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using com.amazon.mas.cpt.ads;
using GoogleMobileAds.Api;
using SelriRex.Advertising;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class AdTests : GameTest
{
	[Theory]
	[InlineData(false, "[Ad] Google interstitial")]
	[InlineData(true, "[Ad] Amazon interstitial")]
	public void AFailingNetworkHandsTheRewardedShowToTheNextWhichPays(bool googleFails, string shown)
	{
		// Unity Ads never fills, so the rewarded show falls to Google, or to Amazon when Google
		// fails too. No Unity ad line may appear.
		Advertisement.noFill = true;
		AdRequest.noFill = googleFails;
		Dashboard();
		Tap("Get lives");
		Tap("Watch an ad for a life");

		Assert.Equal(6, GameState.currentLives);
		Assert.Contains(shown, output.ToString());
		Assert.DoesNotContain("[Ad] Unity", output.ToString());
	}

	[Theory]
	[InlineData(false, "Google", "destroyed")]
	[InlineData(true, "Amazon", "hidden")]
	public void TheBannerFallsToTheNextNetworkShowsOnceAndHidesOnLeaving(bool googleFails, string network, string left)
	{
		AdRequest.noFill = googleFails;
		Dashboard();
		// Counting every "banner shown" match ensures that exactly one network showed a banner.
		Assert.Single(Regex.Matches(output.ToString(), "banner shown"));
		Assert.Contains("[Ad] " + network + " banner shown", output.ToString());

		Tap("Back");
		Assert.Contains("[Ad] " + network + " banner " + left, output.ToString());
	}

	[Fact]
	public void HouseAdsShowUnderTheCanvasInRotation()
	{
		Game();
		var house = UnityEngine.Object.FindObjectOfType<HouseAdController>();
		var second = UnityEngine.Object.Instantiate(house.interstitials[0]);
		second.name = "Second";
		second.transform.SetParent(house.interstitials[0].transform.parent, false);
		house.interstitials = new[] { house.interstitials[0], second };
		for (var i = 0; i < 3; i++)
		{
			AdManager.Instance.ShowInterstitial();
		}

		var canvas = UnityEngine.Object.FindObjectOfType<Canvas>().transform;
		// Only names ending in "(Clone)" count, so the originals are left out. Three shows over
		// two interstitials must come in the order first, second, first.
		var shown = Enumerable.Range(0, canvas.childCount).Select(i => canvas.GetChild(i).name).Where(n => n.EndsWith("(Clone)"));
		Assert.Equal(new[] { "HouseAd(Clone)", "Second(Clone)", "HouseAd(Clone)" }, shown);
	}
}
