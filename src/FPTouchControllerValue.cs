using UnityEngine;

/// <summary>
/// The move pad's joystick, each axis -1 to 1.
/// </summary>
public class FPTouchControllerValue
{
	public static Vector2 Joystick;
}
