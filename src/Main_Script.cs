using UnityEngine;

public class Main_Script : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Resets the UNITYADS flag to 0 every time this scene starts.
		PlayerPrefs.SetInt("UNITYADS", 0);
	}
}
