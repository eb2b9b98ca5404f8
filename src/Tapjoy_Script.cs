/*
 * Starts Tapjoy on scene load and converts offer points into gold.
 */
using UnityEngine;

public class Tapjoy_Script : MonoBehaviour {
	public GameObject goldformob;
	public GameObject UI_GOLDUP;
	// Use this for initialization
	void Start () {
		TapjoyAndroid.init("YOUR_TAPJOY_APP_ID","YOUR_TAPJOY_SECRET_KEY");
	}
	
	void GetGold(int getpoint) {
		Debug.Log ("Get Point" + getpoint);
		// The same count is spent on Tapjoy and added to GOLD, so 50 points become 50 gold, which
		// is saved and shown in a popup.
		TapjoyAndroid.spendTapPoints(getpoint);
		Singleton<DataManagers>.Instance.gameData.GOLD += getpoint;
		Singleton<DataManagers>.Instance.SaveData();
		goldformob.SendMessage("SetUI");
		GameObject UpUI = Instantiate(UI_GOLDUP) as GameObject;
		UpUI.SendMessage("GOLDUP", getpoint);
	}

	void ShowTapjoy() {
		TapjoyAndroid.showOffers ();
	
	}
}
