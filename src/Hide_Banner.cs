using UnityEngine;

public class Hide_Banner : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Passing true hides the AdMob banner when this object starts.
		AdMobAndroid.hideBanner(true);
	}
}
