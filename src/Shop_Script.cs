/*
 * Drives a shop screen with seven mutually exclusive panels chosen by an integer state, and
 * converts gems into gold. Start reads the state from PlayerPrefs and applies it through SetUI,
 * then may show the one-time starter kit panel over it. The tab handlers set the state and call
 * SetUI again. GetGold takes gems from the shared DataManagers save and adds gold at one of four
 * fixed rates, larger when eventOn is set, then saves and asks GoldUIForm to refresh.
 */
using UnityEngine;

public class Shop_Script : MonoBehaviour {
	/// <summary>
	/// Controls both the visibility of every eventSprite at Start and the larger gold amounts in
	/// GetGold.
	/// </summary>
	public bool eventOn;
	public GameObject[] eventSprite;
	public GameObject UI_GOLD;
	public GameObject UI_GEM;
	public GameObject UI_MATERIAL;
	public GameObject UI_MINE;
	public GameObject UI_FREE;
	public GameObject UI_STARTERKIT;
	public GameObject UI_MINIGUN;

	/// <summary>
	/// Panel index: 0 gold, 1 gem, 2 material, 3 mine, 4 free, 5 starter kit, 6 minigun.
	/// </summary>
	private int Shop_State;
	public GameObject GoldUIForm;

	public int PerSent_StarterPack;
	public GameObject UI_GOLDUP;
	public AudioClip SFX_CLICK;
	public AudioClip SFX_BUY;
	public AudioClip SFX_ERROR;
	public GameObject[] selectedButton;
	public UILabel[] selectedLabel;




	// Use this for initialization
	void Start () {
		// Both branches set every sprite explicitly, so the sprites' state in the scene is
		// overridden either way.
		if(eventOn == true) {
			for(int i=0; i < eventSprite.Length; i++) {
				eventSprite[i].SetActive(true);
			}
		}else {
			for(int i=0; i < eventSprite.Length; i++) {
				eventSprite[i].SetActive(false);
			}
		}


		// PlayerPrefs returns 0 for a missing key, so the shop opens on the gold panel unless
		// SHOPTYPE was stored.
		Shop_State = PlayerPrefs.GetInt("SHOPTYPE");
		SetUI();
		// This must follow SetUI, which turns UI_STARTERKIT off for every state but 5; in the
		// other order the popup would be hidden at once.
		SetStarterKit();
	}

	void SetStarterKit() {
		// The flag is written as soon as the panel shows, so the kit appears only on the first
		// visit, whether or not it is bought.
		if(PlayerPrefs.GetInt("INAPP_STARTERKIT2") == 0) {
			UI_STARTERKIT.SetActive(true);
			PlayerPrefs.SetInt("INAPP_STARTERKIT2", 1);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	void SetUI() {
		// Each case activates one of the seven panels and deactivates the other six; a value
		// outside 0 to 6 matches no case and leaves the panels unchanged.
		switch(Shop_State) {
			case 0:
			UI_GOLD.SetActive(true);
			UI_GEM.SetActive(false);
			UI_MATERIAL.SetActive(false);
			UI_MINE.SetActive(false);
			UI_FREE.SetActive(false);
			UI_STARTERKIT.SetActive(false);
			UI_MINIGUN.SetActive(false);
			break;

			case 1:
			UI_GOLD.SetActive(false);
			UI_GEM.SetActive(true);
			UI_MATERIAL.SetActive(false);
			UI_MINE.SetActive(false);
			UI_FREE.SetActive(false);
			UI_STARTERKIT.SetActive(false);
			UI_MINIGUN.SetActive(false);
			break;	

			case 2:
			UI_GOLD.SetActive(false);
			UI_GEM.SetActive(false);
			UI_MATERIAL.SetActive(true);
			UI_MINE.SetActive(false);
			UI_FREE.SetActive(false);
			UI_STARTERKIT.SetActive(false);
			UI_MINIGUN.SetActive(false);
			break;

			case 3:
			UI_GOLD.SetActive(false);
			UI_GEM.SetActive(false);
			UI_MATERIAL.SetActive(false);
			UI_MINE.SetActive(true);
			UI_FREE.SetActive(false);
			UI_STARTERKIT.SetActive(false);
			UI_MINIGUN.SetActive(false);
			break;

			case 4:
			UI_GOLD.SetActive(false);
			UI_GEM.SetActive(false);
			UI_MATERIAL.SetActive(false);
			UI_MINE.SetActive(false);
			UI_FREE.SetActive(true);
			UI_STARTERKIT.SetActive(false);
			UI_MINIGUN.SetActive(false);
			break;	

			case 5:
			UI_GOLD.SetActive(false);
			UI_GEM.SetActive(false);
			UI_MATERIAL.SetActive(false);
			UI_MINE.SetActive(false);
			UI_FREE.SetActive(false);
			UI_STARTERKIT.SetActive(true);
			UI_MINIGUN.SetActive(false);
			break;

			case 6:
			UI_GOLD.SetActive(false);
			UI_GEM.SetActive(false);
			UI_MATERIAL.SetActive(false);
			UI_MINE.SetActive(false);
			UI_FREE.SetActive(false);
			UI_STARTERKIT.SetActive(false);
			UI_MINIGUN.SetActive(true);
			break;
		}
		// The starter kit (5) has no tab to highlight. The loop greys every tab and then lights the
		// current one, so both arrays need Shop_State + 1 entries; state 6 reads entry 6.
		if(Shop_State != 5){
			for(int i=0; i < selectedButton.Length; i ++){
				selectedButton[i].SetActive(false);
				selectedLabel[i].color = Color.gray;
			}
			selectedButton[Shop_State].SetActive(true);
			selectedLabel[Shop_State].color = Color.white;
		}
	}
	void togold() {
		Shop_State = 0;
		SetUI();
	}

	void togem() {
		Shop_State = 1;
		SetUI();	
	}

	void tomaterial() {
		Shop_State = 2;
		SetUI();
	}
	
	/// <summary>
	/// tofree maps to 4 and tomine to 3, following the switch in SetUI rather than the order of
	/// these handlers.
	/// </summary>
	void tofree() {
		Shop_State = 4;
		SetUI();
	}

	void tomine() {
		Shop_State = 3;
		SetUI();
	}


	void GetGold(int gold_num) {
		// Four packs: 100 gems for 1000 gold, 500 for 5000, 1000 for 10000, 5000 for 50000. For
		// example, with GEM 150 and pack 0, GEM becomes 50 and GOLD rises by 1000.
		switch(gold_num) {
			case 0:

			// The popup is created only after the gem check passes; a shortfall spends nothing and
			// only plays the error sound.
			if(Singleton<DataManagers>.Instance.gameData.GEM >= 100) {
				GameObject UpUI = Instantiate(UI_GOLDUP) as GameObject;
				Singleton<DataManagers>.Instance.gameData.GEM -= 100;
					// With eventOn the amounts become 2500, 12500, 27500 and 150000; the popup
					// shows the same number that is added.
					if(eventOn == true) {
						UpUI.SendMessage("GOLDUP", 2500);
						Singleton<DataManagers>.Instance.gameData.GOLD +=  2500;
					}else {
						UpUI.SendMessage("GOLDUP", 1000);
						Singleton<DataManagers>.Instance.gameData.GOLD +=  1000;
					}

					Singleton<DataManagers>.Instance.SaveData();
				audio.PlayOneShot(SFX_BUY);

			}else {
				audio.PlayOneShot(SFX_ERROR);
			}
			break;

			case 1:

			if(Singleton<DataManagers>.Instance.gameData.GEM >= 500) {
				GameObject UpUI = Instantiate(UI_GOLDUP) as GameObject;
				Singleton<DataManagers>.Instance.gameData.GEM -= 500;
					if(eventOn == true) {
						UpUI.SendMessage("GOLDUP", 12500);
						Singleton<DataManagers>.Instance.gameData.GOLD +=  12500;
					}else {
						UpUI.SendMessage("GOLDUP", 5000);
						Singleton<DataManagers>.Instance.gameData.GOLD +=  5000;
					}

					Singleton<DataManagers>.Instance.SaveData();
					audio.PlayOneShot(SFX_BUY);

			}else {
				audio.PlayOneShot(SFX_ERROR);
			}
			break;

			case 2:

			if(Singleton<DataManagers>.Instance.gameData.GEM >= 1000) {
				GameObject UpUI = Instantiate(UI_GOLDUP) as GameObject;
				Singleton<DataManagers>.Instance.gameData.GEM -= 1000;
					if(eventOn == true) {
						UpUI.SendMessage("GOLDUP", 27500);
						Singleton<DataManagers>.Instance.gameData.GOLD +=  27500;
					}else {
						UpUI.SendMessage("GOLDUP", 10000);
						Singleton<DataManagers>.Instance.gameData.GOLD +=  10000;
					}
					Singleton<DataManagers>.Instance.SaveData();
					audio.PlayOneShot(SFX_BUY);

			}else {
				audio.PlayOneShot(SFX_ERROR);
			}
			break;

			case 3:

			if(Singleton<DataManagers>.Instance.gameData.GEM >= 5000) {
				GameObject UpUI = Instantiate(UI_GOLDUP) as GameObject;
				Singleton<DataManagers>.Instance.gameData.GEM -= 5000;
					if(eventOn == true) {
						UpUI.SendMessage("GOLDUP", 150000);
						Singleton<DataManagers>.Instance.gameData.GOLD +=  150000;
					}else {
						UpUI.SendMessage("GOLDUP", 50000);
						Singleton<DataManagers>.Instance.gameData.GOLD +=  50000;
					}

					Singleton<DataManagers>.Instance.SaveData();
					audio.PlayOneShot(SFX_BUY);

			}else {
				audio.PlayOneShot(SFX_ERROR);
			}
			break;
		}
		// This runs after every call, even an unaffordable or unknown pack, until the flag is set,
		// so the Adbrix event is reported at most once.
		if(PlayerPrefs.GetInt("FirstChangeGold") == 0) {
			PlayerPrefs.SetInt("FirstChangeGold",1);
			IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Chanage_Gold");
		}
		// The gold display is refreshed on every call, whether or not a purchase happened.
		GoldUIForm.SendMessage("SetUI");
	}

	void tolobby() {
		// Loading a level replaces the current scene, so this shop and its state are discarded.
		Application.LoadLevel("Lobby");
	}

	void CancelBuyWeapon() {

		UI_MINIGUN.SetActive(false);
		Application.LoadLevel("Weapon");
	}

	void tocancelstarterkit() {
		// Closes the starter kit popup and returns to the gold tab.
		UI_STARTERKIT.SetActive(false);
		Shop_State = 0;
		SetUI();
	}

}
