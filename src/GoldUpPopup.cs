using UnityEngine;

/// <summary>
/// The gold or gem popup (UI_GOLDUP, UI_GEMUP): GOLDUP shows the amount gained, then the popup goes.
/// </summary>
public class GoldUpPopup : MonoBehaviour {

	public UILabel Label_Amount;
	public float ShowTime = 1.5f;

	void GOLDUP(int amount)
	{
		Label_Amount.text = "+" + amount;
		Destroy(gameObject, ShowTime);
	}
}
