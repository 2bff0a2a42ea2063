// Stand-in for the mobile ads plug-in: only the members that AdManagerClass calls. There is no ad
// network: an ad loads as soon as it is asked for, and showing it is reported through Debug.Log.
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

		public InterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void Show() {
			Debug.Log("Interstitial ad shown: " + adUnitId);
		}
	}
}
