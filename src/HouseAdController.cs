/*
 * Shows in-house interstitials by instantiating the configured prefabs in turn under a Canvas
 * found in the scene, then reporting each display to the base class.
 */
using UnityEngine;

public class HouseAdController : AdController
{
    public GameObject[] interstitials;
    private int currentInterstitial;

    private HouseAdPopupController popup;

    protected override void DoInit()
    {
        
        adName = "House";
        currentInterstitial = 0;

    }

    protected override void DoLoadInterstitial()
    {
        popup = null;
    }

    protected override void DoShowInterstitial(bool rewarded)
    {

        GameObject house = Object.Instantiate(interstitials[currentInterstitial]);
        Canvas canvas = Object.FindObjectOfType<Canvas>();
        // Passing false keeps the prefab's local layout rather than its world position.
        house.transform.SetParent(canvas.transform, false);

        popup = house.GetComponent<HouseAdPopupController>();
        popup.Show();

        // This is a round-robin index, so with three prefabs the shows go 0, 1, 2, 0.
        currentInterstitial++;
        if (currentInterstitial >= interstitials.Length)
        {
            currentInterstitial = 0;
        }

        HandleInsterstitialAdDisplayed();

        Debug.LogWarning("House interstitial ad displayed.");

    }

}
