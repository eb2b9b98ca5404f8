/*
 * Loads the scene named in NextScene when this object gets an OnClick message.
 */
using UnityEngine;

public class Button_to : MonoBehaviour 
{
	public string NextScene;
	
	void OnClick()
	{
		Application.LoadLevel(NextScene);
	}
}
