using UnityEngine;

public class Main_DontDes : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps the whole object, not just this component, alive across scene loads.
		DontDestroyOnLoad(this);
	}
}
