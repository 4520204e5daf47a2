// Stand-ins for the ad SDKs: Chartboost, Google Mobile Ads and Google's sample script
// GoogleMobileAdsDemoScript. Ad services are not rebuilt: each call is logged, and an interstitial is shown
// only when one was cached or requested before.
using UnityEngine;

namespace ChartboostSDK {

	public enum CBLocation { Default }

	public static class Chartboost {
		static bool cached;
		public static void cacheInterstitial (CBLocation location) {
			cached = true;
			Debug.Log ("Chartboost: interstitial cached at " + location);
		}
		public static void showInterstitial (CBLocation location) {
			Debug.Log (cached ? "Chartboost: interstitial shown at " + location : "Chartboost: no interstitial cached");
			cached = false;
		}
	}
}

namespace GoogleMobileAds.Api {

	public static class MobileAds {
		public static void Initialize (string appId) { Debug.Log ("MobileAds: initialized with " + appId); }
	}
}

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	static bool requested;
	public static void RequestBanner () { Debug.Log ("AdMob: banner requested"); }
	public static void RequestInterstitial () {
		requested = true;
		Debug.Log ("AdMob: interstitial requested");
	}
	public static void ShowInterstitial () {
		Debug.Log (requested ? "AdMob: interstitial shown" : "AdMob: interstitial is not ready yet");
		requested = false;
	}
}
