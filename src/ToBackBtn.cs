/*
 * Loads BackScene on any frame in which the Escape key goes down.
 */
using UnityEngine;

public class ToBackBtn : MonoBehaviour {
	
	public string BackScene;

	void Start () {
	
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
		
				Application.LoadLevel (BackScene);
		
		} 
	
	}

}
