using UnityEngine;

public class FPTouchControllerNGUI : MonoBehaviour
{
	public static FPTouchControllerNGUI instance;
	public Vector2 Sensitivity;
}
