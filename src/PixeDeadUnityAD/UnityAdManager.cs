/*
 * Wraps Unity Ads rewarded playback in static members that any script can call. Start copies
 * rewardGold into the shared static gold, so the last instance to start sets the reward for all
 * callers.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;

namespace PixeDeadUnityAD{
	public class UnityAdManager : MonoBehaviour
	{
		public string AD_ID;
		public string AD_ID_IOS;
		public int rewardGold;
		public static int gold = 0;
		public static bool adFinished;
		void Start()
		{
			gold = rewardGold;
			Advertisement.Initialize(AD_ID,false);
		}
		static System.Action<ShowResult> ci;
		public static bool CheckAdIsReady()
		{
			return Advertisement.IsReady();
		}

		public static void PlayUnityAD()
		{
			if (Advertisement.IsReady())
			{
				var options = new ShowOptions();
				options.resultCallback = result => {
					// Only a Finished result reloads the save, adds gold, saves and sets
					// adFinished; nothing here clears that flag.
					if(result.ToString() == "Finished"){
						
						Singleton<DataManagers>.Instance.LoadData();
						Singleton<DataManagers>.Instance.gameData.GOLD += gold;
						Singleton<DataManagers>.Instance.SaveData();
						adFinished = true;
					}
					
				};
				
				Advertisement.Show(null, options);
			}
		}
		
	}
}
