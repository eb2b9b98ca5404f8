/*
 * Plays a Unity Ads video and reports the outcome to GameManager.
 */
using UnityEngine;
using UnityEngine.Advertisements; 	// 광고 기능을 사용할 때 추가해야 함
using GoogleMobileAds.Api;
public class UnityAds_CymelixInGame : MonoBehaviour {
	public string AD_ID;
	public string AD_ID_IOS;
	public GameManager mgr;
	void Start () {
		Advertisement.Initialize(AD_ID,false);
	
	}
	public bool isADReady()
	{
		return Advertisement.IsReady();
	}
	
	public void ViewViedeo()
	{
		if (Advertisement.IsReady())
		{
			var options = new ShowOptions();
			options.resultCallback = result => {
				// A Finished view adds bullets when adBulletFlag is set and otherwise updates
				// gold; other results call CancelAD only in the bullet case. With no ad ready,
				// nothing runs.
				if(result.ToString() == "Finished"){
					if(mgr.adBulletFlag){
						mgr.AddBulletByAD();
						
					}else{
						mgr.UpdateGoldCount();
						
					}
				}else{
					if(mgr.adBulletFlag){
						mgr.CancelAD();
					}
				}
			};
			
			Advertisement.Show(null, options);
		}
	}
}
