/*
 * Drives banner and interstitial ads through the AdMobAndroid plugin: Init chooses ad unit ids by
 * Constants.platform and starts the plugin, after which the banner is created and
 * GameController.GameOver requests and shows interstitials.
 */
using UnityEngine;

public static class GoogleAddmobController {
	static bool isTablet ;
	static string adUnitIdInterstitial = string.Empty;
	static string adUnitIdBanner = string.Empty;

    static string publisherId = "YOUR_ADMOB_PUBLISHER_ID";

	static public void Init(){
		// listen to some events for future debugging
		AdMobAndroidManager.interstitialReceivedAdEvent += InterstitialAdReceived;
		// Platforms other than Google and Amazon keep empty ids.
		if(Constants.platform==Constants.Platform.Google)
        {
            adUnitIdInterstitial="YOUR_GOOGLE_INTERSTITIAL_AD_UNIT_ID";
            adUnitIdBanner="YOUR_GOOGLE_BANNER_AD_UNIT_ID";
        }
        else if(Constants.platform==Constants.Platform.Amazon)
        {
            adUnitIdInterstitial="YOUR_AMAZON_INTERSTITIAL_AD_UNIT_ID";
            adUnitIdBanner="YOUR_AMAZON_BANNER_AD_UNIT_ID";
        }


		AdMobAndroid.init(publisherId);
	}

	static public void RequestAd() {
		Debug.Log( "admob android interstitial requested..." );

		AdMobAndroid.requestInterstital( adUnitIdInterstitial );
	}

	static public void InterstitialAdReceived(){
		Debug.Log ("InterstitialAdReceived");
	}
	static public void ShowInterstitialAd() {
		Debug.Log ("ShowInterstitialAd");
		// When no interstitial has loaded yet, a request is made instead, so a later call can show
		// one.
		if( AdMobAndroid.isInterstitalReady() )
		{
			Debug.Log ("displayInterstital");
			AdMobAndroid.displayInterstital();
		}
		else {
			RequestAd();
		}
	}
	static public void CreateBanner(){
		// Uses the id set in Init, so Init must run first, as it does in Launched.
		AdMobAndroid.createBanner( adUnitIdBanner, AdMobAndroidAd.SMART_BANNER, AdMobAdPlacement.Bottom_Center );

	}
	static public void RefreshBanner(){
	 	AdMobAndroid.refreshAd();
	}

	static public void HideBanner(){
		AdMobAndroid.hideBanner( true );
	}

	static public void DestroyBanner(){
		AdMobAndroid.destroyBanner();
	}
}
