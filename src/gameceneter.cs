using UnityEngine;

public class gameceneter : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Empty, so calling scoreboard has no effect.
	/// </summary>
	void scoreboard() {
	
	}
}
