using UnityEngine;

/// <summary>
/// Turns the view by the look area's drag: the body about y (MouseX), or the camera's pitch within limits (MouseY).
/// </summary>
public class FPTMouseLook : MonoBehaviour
{
	public enum RotationAxes { MouseX, MouseY }
	public RotationAxes axes = RotationAxes.MouseX;
	public float minimumY = -60f;
	public float maximumY = 60f;

	float rotationY;

	void Update()
	{
		Vector2 turn = FPTouchControllerNGUI.instance.LookTurn;
		if (axes == RotationAxes.MouseX)
		{
			transform.localRotation *= Quaternion.Euler(0f, turn.x, 0f);
		}
		else
		{
			float pitch = Mathf.Clamp(rotationY + turn.y, minimumY, maximumY) - rotationY;
			rotationY += pitch;
			transform.localRotation *= Quaternion.Euler(-pitch, 0f, 0f);
		}
	}
}
