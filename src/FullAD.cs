/*
 * Requests an AdMob interstitial on every scene start but shows it only when the "ad" preference
 * is 0.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;

public class FullAD : MonoBehaviour {
	public string InterstitalADMOB;
	public string InterstitalADMOB_ios;
	// Use this for initialization
	void Start () {
		
		AdMobAndroid.requestInterstital(InterstitalADMOB);
			if(PlayerPrefs.GetInt("ad")== 0){
			StartCoroutine("ReceiveAD");
			}
	}

	IEnumerator ReceiveAD() {
		// Polls every frame, with no timeout, until the ad is ready.
		while(!AdMobAndroid.isInterstitalReady())
			{
				yield return null;
			}
			AdMobAndroid.displayInterstital();
	}
}
