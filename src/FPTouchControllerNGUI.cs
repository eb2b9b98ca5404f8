using UnityEngine;

/// <summary>
/// The touch controls: dragging the move pad sets the joystick and letting go clears it; dragging the look area
/// turns the view by the drag times Sensitivity, through the FPTMouseLook components.
/// </summary>
public class FPTouchControllerNGUI : MonoBehaviour
{
	public static FPTouchControllerNGUI instance;
	public Vector2 Sensitivity;
	// This frame's turn in degrees, read by the FPTMouseLook components.
	public Vector2 LookTurn;

	private Vector2 drag;

	void Awake()
	{
		instance = this;
	}

	void MovePad(Vector2 stick)
	{
		FPTouchControllerValue.Joystick = new Vector2(Mathf.Clamp(stick.x, -1f, 1f), Mathf.Clamp(stick.y, -1f, 1f));
	}

	void MovePadUp()
	{
		FPTouchControllerValue.Joystick = Vector2.zero;
	}

	void LookDrag(Vector2 delta)
	{
		drag.x += delta.x;
		drag.y += delta.y;
	}

	void Update()
	{
		LookTurn = new Vector2(drag.x * Sensitivity.x, drag.y * Sensitivity.y);
		drag = Vector2.zero;
	}

	void OnDestroy()
	{
		FPTouchControllerValue.Joystick = Vector2.zero;
	}
}
