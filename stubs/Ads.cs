// Stand-ins for the ad SDKs (Google Mobile Ads demo script, Heyzap, Chartboost). Ad services are
// not rebuilt: no ad is shown, each call only logs what the game asked for.
using UnityEngine;

public class GoogleMobileAdsDemoScript : MonoBehaviour {
	public static bool chartboostAds;
	public static void RequestInterstitial() { Debug.Log("Ad: AdMob interstitial requested"); }
	public static void ShowInterstitial() { Debug.Log("Ad: AdMob interstitial shown"); }
}

public static class HeyzapAds {
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int flags) { Debug.Log("Ad: Heyzap started for " + publisherId); }
}

public static class HZVideoAd {
	public static void show() { Debug.Log("Ad: Heyzap video shown"); }
}

public static class HZInterstitialAd {
	public static void show() { Debug.Log("Ad: Heyzap interstitial shown"); }
}

namespace Chartboost {
	public static class CBBinding {
		public static void showInterstitial() { Debug.Log("Ad: Chartboost interstitial shown"); }
	}
}
