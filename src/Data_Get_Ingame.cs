/*
 * Loads stat arrays for the four equipped weapons once in Awake, unless GameManager is in test
 * mode, where the arrays set on the component are kept.
 */
using UnityEngine;

public class Data_Get_Ingame : MonoBehaviour {

	public float[] Weapon1_GetData;
	public float[] Weapon2_GetData;
	public float[] Weapon3_GetData;
	public float[] Weapon4_GetData;

	void Awake()
	{
		GetData ();
	}
	void GetData()
	{
		if(GameManager.Instance.testMode == false)
		{
			// Each slot's entry in Weapon_Inven is passed as the weapon and also indexes that
			// slot's level array; if Weapon_Inven[0] is 2, the level passed is W1_Lv[2].
			Weapon1_GetData = DataBaseScript.instance.DataGet_W1(Singleton<DataManagers>.Instance.gameData.Weapon_Inven[0],Singleton<DataManagers> .Instance.gameData.W1_Lv[Singleton<DataManagers>.Instance.gameData.Weapon_Inven[0]]);
			Weapon2_GetData = DataBaseScript.instance.DataGet_W2(Singleton<DataManagers>.Instance.gameData.Weapon_Inven[1],Singleton<DataManagers> .Instance.gameData.W2_Lv[Singleton<DataManagers>.Instance.gameData.Weapon_Inven[1]]);
			Weapon3_GetData = DataBaseScript.instance.DataGet_W3(Singleton<DataManagers>.Instance.gameData.Weapon_Inven[2],Singleton<DataManagers> .Instance.gameData.W3_Lv[Singleton<DataManagers>.Instance.gameData.Weapon_Inven[2]]);
			Weapon4_GetData = DataBaseScript.instance.DataGet_W4(Singleton<DataManagers>.Instance.gameData.Weapon_Inven[3],Singleton<DataManagers> .Instance.gameData.W4_Lv[Singleton<DataManagers>.Instance.gameData.Weapon_Inven[3]]);
		}
	}
}
