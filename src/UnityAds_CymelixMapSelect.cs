/*
 * Offers a rewarded Unity Ads video on the map-select screen, either for free gold or to double a
 * mission's gold. Two seconds after start, it shows FREEGOLDOB only if an ad is ready, and it
 * checks only once. A finished view takes one of two paths, chosen by missionGoldUpAD.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements; 	// 광고 기능을 사용할 때 추가해야 함
using GoogleMobileAds.Api;
public class UnityAds_CymelixMapSelect : MonoBehaviour {
	public string AD_ID;
	public string AD_ID_IOS;
	public int GiveGold;
	public GameObject FREEGOLDOB;
	public GameObject UI_GOLDUP;
	public GameObject Gold_Form;
	public bool missionGoldUpAD;
	public GameObject missionGoldUpPopup;
	public SelectMap_Script smc;

	void Start () {
		Advertisement.Initialize(AD_ID,false);
		StartCoroutine(CheckADStatus());
	}
	public bool isADReady()
	{
		 return Advertisement.IsReady();
	}
	
	IEnumerator CheckADStatus()
	{
		yield return new WaitForSeconds (2);
		if (Advertisement.IsReady()) {
			FREEGOLDOB.SetActive (true);
			yield return null;	
		}else{
			FREEGOLDOB.SetActive(false);
			yield return null;

		}
	}
	
	public void ViewViedeo()
	{
		if (Advertisement.IsReady())
		{
			var options = new ShowOptions();
			
			options.resultCallback = result => {
				if(result.ToString() == "Finished"){
					
					
					if(missionGoldUpAD){
						// Stores the double-gold flag in PlayerPrefs and clears missionGoldUpAD,
						// so the next finished view pays free gold instead.
						PlayerPrefs.SetInt("DOUBLEGOLDBYAD",1);
						missionGoldUpAD = false;
						smc.checkSelectedMap();
					}else{
						FREEGOLDOB.SetActive(false);
						Singleton<DataManagers>.Instance.LoadData();
						Singleton<DataManagers>.Instance.gameData.GOLD += GiveGold;
						Singleton<DataManagers>.Instance.SaveData();
						Gold_Form.SendMessage("SetUI");
						GameObject UpUI = Instantiate(UI_GOLDUP) as GameObject;
						UpUI.SendMessage("GOLDUP", GiveGold);
						// Runs the delayed check again, so the button returns if another ad is
						// ready two seconds later.
						StartCoroutine(CheckADStatus());
					}
				}
			};
			
			Advertisement.Show(null, options);
		}
	}
}
