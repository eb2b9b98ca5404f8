/*
 * Logs each Game Center authentication outcome to the console; neither handler changes any other
 * state.
 */
using UnityEngine;

public class GameCenterEvents : MonoBehaviour {

	void AuthenticationChanged_player_authenticated() {
		Debug.Log ("AuthenticationChanged_player_authenticated");
	}
	
	void AuthenticationChanged_player_not_authenticated() {
		Debug.Log ("AuthenticationChanged_player_not_authenticated");
		
	}
}
