using UnityEngine;

public class FPTouchControllerValue
{
	public static Vector2 Joystick;
}
