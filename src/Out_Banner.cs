using UnityEngine;

public class Out_Banner : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Passing false shows the banner again when this object starts.
		AdMobAndroid.hideBanner(false);
	}
}
