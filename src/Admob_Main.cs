/*
 * Shows an AdMob phone banner at bottom center on start, unless the "ad" preference is nonzero.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Admob_Main : MonoBehaviour {
	public string BannerAdmob;
	public string BannerAdmob_IOS;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetInt("ad") == 0){
		AdMobAndroid.createBanner(BannerAdmob, AdMobAndroidAd.phone_320x50,AdMobAdPlacement.bottom_center);
		}
	}

}
