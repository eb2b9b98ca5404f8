using UnityEngine;

/// <summary>
/// Start is empty, so this component does nothing at runtime.
/// </summary>
public class GameCenter_Main_ : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

}
