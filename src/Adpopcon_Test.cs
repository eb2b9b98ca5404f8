/*
 * Registers the device with the IGAworks plugin and grants gold from its offerwall. Start sets the
 * user id from the device's unique identifier before initializing LiveOps. GetGold reloads the
 * shared save, adds the amount, saves, then refreshes Gold_Form and spawns a popup showing that
 * amount. Pausing ends the session and resuming starts it again.
 */
using UnityEngine;
public class Adpopcon_Test : MonoBehaviour {
	
	public bool TestMode;
	public GameObject UI_GOLDUP;
	public GameObject Gold_Form;
	// Use this for initialization
	void Start () {	
		string id = SystemInfo.deviceUniqueIdentifier;
	IgaworksUnityPluginAOS.Common.setUserId (id);
		IgaworksUnityPluginAOS.LiveOps.initialize ();

	}
	
	void GetGold(int getgoldint) {
		Singleton<DataManagers>.Instance.LoadData();
		Singleton<DataManagers>.Instance.gameData.GOLD += getgoldint;
		Singleton<DataManagers>.Instance.SaveData();
		Gold_Form.SendMessage("SetUI");
		GameObject UpUI = Instantiate(UI_GOLDUP) as GameObject;
		UpUI.SendMessage("GOLDUP", getgoldint);
	}

	void OnGUI() {
		// The on-screen AD button exists only in TestMode.
		if(TestMode == true){
			if(GUI.Button(new Rect(0.0f,0.0f,100.0f,100.0f),"AD")){
				ViewFreeShop();
			}
		}
	}

	void ViewFreeShop() {
		IgaworksUnityPluginAOS.Adpopcorn.openOfferwall ();
	}

	void OnApplicationPause (bool pauseStatus) {
		if (pauseStatus) 
		{ 
			Debug.Log("go to Background");
			IgaworksUnityPluginAOS.Common.endSession();
		}else{
			Debug.Log("go to Foreground");
			IgaworksUnityPluginAOS.Common.startSession();
			// resume offerwall
			IgaworksUnityPluginAOS.LiveOps.resume();
		}
	}
}
