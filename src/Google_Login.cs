/*
 * Outside TestMode, tries silent Play Games sign-in if not already signed in.
 */
using UnityEngine;

public class Google_Login : MonoBehaviour {
	public bool TestMode;
	// Use this for initialization
	void Start () {
	if(!TestMode){
		if(!PlayGameServices.isSignedIn())
			PlayGameServices.attemptSilentAuthentication();
		}
	}
	
}
