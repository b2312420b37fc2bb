// Stand-in for the AdMob Android plug-in, which can't be had here: a plain ad service that keeps what
// it was asked, says it on the console and answers through the plug-in's event. No ad is fetched.
using System;
using UnityEngine;

public enum AdMobAndroidAd { SMART_BANNER }

public enum AdMobAdPlacement { Bottom_Center }

public static class AdMobAndroidManager {
	public static event Action interstitialReceivedAdEvent;
	internal static void InterstitialReceived() => interstitialReceivedAdEvent?.Invoke();
}

public static class AdMobAndroid {
	public static string publisherId, bannerUnitId, interstitialUnitId;
	public static bool bannerShown, interstitialReady;
	public static int bannerRefreshes, interstitialRequests, interstitialsShown;

	public static void init(string publisherId) {
		AdMobAndroid.publisherId = publisherId;
		Debug.Log("AdMob: init " + publisherId);
	}

	public static void createBanner(string adUnitId, AdMobAndroidAd size, AdMobAdPlacement placement) {
		bannerUnitId = adUnitId;
		bannerShown = true;
		Debug.Log("AdMob: banner " + adUnitId + " " + size + " at " + placement);
	}

	public static void refreshAd() {
		bannerRefreshes++;
		Debug.Log("AdMob: banner refreshed");
	}

	public static void hideBanner(bool hide) {
		bannerShown = !hide;
		Debug.Log("AdMob: banner hidden " + hide);
	}

	public static void destroyBanner() {
		bannerUnitId = null;
		bannerShown = false;
		Debug.Log("AdMob: banner destroyed");
	}

	/// <summary>The interstitial is received at once: the event fires and it is ready.</summary>
	public static void requestInterstital(string adUnitId) {
		interstitialUnitId = adUnitId;
		interstitialRequests++;
		interstitialReady = true;
		Debug.Log("AdMob: interstitial " + adUnitId + " requested and received");
		AdMobAndroidManager.InterstitialReceived();
	}

	public static bool isInterstitalReady() => interstitialReady;

	/// <summary>A ready interstitial is shown once.</summary>
	public static void displayInterstital() {
		if (!interstitialReady) return;
		interstitialReady = false;
		interstitialsShown++;
		Debug.Log("AdMob: interstitial shown");
	}
}
