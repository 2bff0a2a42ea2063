/*
 * Loads an interstitial ad for adUnitId, flags adFailedToLoad if loading fails, and shows it;
 * RequestInterstitial must run before ShowInterstitialAd.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdManagerClass : MonoBehaviour {

	public string adUnitId;

	public InterstitialAd interstitial;

	public bool adFailedToLoad;

	public void RequestInterstitial() {
		interstitial = new InterstitialAd(adUnitId);
		interstitial.OnAdFailedToLoad += (sender, args) => adFailedToLoad = true;
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	public void ShowInterstitialAd() {
		interstitial.Show();
	}
}
