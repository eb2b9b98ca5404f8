/*
 * Sets the application's target frame rate to FrameRate once at start.
 */
using UnityEngine;

public class FPS60 : MonoBehaviour {
	
	public int FrameRate;
	void Start()
	{
		Application.targetFrameRate = FrameRate;
	}
}
