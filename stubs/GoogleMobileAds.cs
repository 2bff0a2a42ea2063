// Stand-in for the mobile ads plug-in: only the members that AdManagerClass calls. There is no ad
// network: an ad loads as soon as it is asked for, unless it has no ad unit id, and then it fails
// to load. Showing it is reported through Debug.Log.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdRequest {

		public class Builder {

			public AdRequest Build() {
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd {

		string adUnitId;
		bool loaded;

		public event EventHandler<EventArgs> OnAdFailedToLoad;

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			if(string.IsNullOrEmpty(adUnitId)) {
				OnAdFailedToLoad?.Invoke(this, EventArgs.Empty);
			} else {
				loaded = true;
			}
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			Debug.Log("Interstitial ad shown: " + adUnitId);
		}
	}
}
