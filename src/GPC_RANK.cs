/*
 * Opens Play Games leaderboards if signed in; otherwise only starts sign-in.
 */
using UnityEngine;

public class GPC_RANK : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void worldscore() {
		if(PlayGameServices.isSignedIn())
			PlayGameServices.showLeaderboards();
		else 
			PlayGameServices.authenticate();
	
	
	}	
}
