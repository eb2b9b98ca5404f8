/*
 * Drives one weapon slot's lock and selected markers from the shared game data, rechecking every
 * half second. WeaponType picks which of four ownership lists and which equipped slot to read, and
 * WeaponNum is the weapon's index inside that list.
 */
using UnityEngine;

public class Weapon_Inven : MonoBehaviour {

    public int WeaponType;
    public int WeaponNum; // 0, 1, 2, 3 .. 

    public GameObject UI_LOCK;
    public GameObject UI_SELECT;

	// Use this for initialization
	void Start () {
        // Polling keeps the markers right after purchases or equipping elsewhere without any event
        // hookup; the first check runs immediately.
        InvokeRepeating("SetUI", 0, 0.5f);
    }
    void Update()
    {
        
    }

	/// <summary>
	/// Types 1 to 4 map to W1_Have through W4_Have and to Weapon_Inven[0] through [3]; any other
	/// WeaponType matches no case and leaves both markers untouched.
	/// </summary>
	void SetUI () {
	    switch(WeaponType)
        {
            case 1:
                // The lock overlay is hidden only when the weapon is owned.
                if(Singleton<DataManagers>.Instance.gameData.W1_Have[WeaponNum]) //잠금
                {
                    UI_LOCK.SetActive(false);
                }else{
                    UI_LOCK.SetActive(true);
                }

                // Weapon_Inven holds the equipped index per type, so a slot with WeaponNum 2 under
                // type 1 shows selected when Weapon_Inven[0] is 2.
                if(Singleton<DataManagers>.Instance.gameData.Weapon_Inven[0] == WeaponNum) // 선택됨
                {
                    UI_SELECT.SetActive(true);
                }else{
                    UI_SELECT.SetActive(false);
                }
                break;
            case 2:
                if (Singleton<DataManagers>.Instance.gameData.W2_Have[WeaponNum]) //잠금
                {
                    UI_LOCK.SetActive(false);
                }
                else
                {
                    UI_LOCK.SetActive(true);
                }

                if (Singleton<DataManagers>.Instance.gameData.Weapon_Inven[1] == WeaponNum) // 선택됨
                {
                    UI_SELECT.SetActive(true);
                }
                else
                {
                    UI_SELECT.SetActive(false);
                }
                break;
            case 3:
                if (Singleton<DataManagers>.Instance.gameData.W3_Have[WeaponNum]) //잠금
                {
                    UI_LOCK.SetActive(false);
                }
                else
                {
                    UI_LOCK.SetActive(true);
                }

                if (Singleton<DataManagers>.Instance.gameData.Weapon_Inven[2] == WeaponNum) // 선택됨
                {
                    UI_SELECT.SetActive(true);
                }
                else
                {
                    UI_SELECT.SetActive(false);
                }
                break;
            case 4:
                if (Singleton<DataManagers>.Instance.gameData.W4_Have[WeaponNum]) //잠금
                {
                    UI_LOCK.SetActive(false);
                }
                else
                {
                    UI_LOCK.SetActive(true);
                }

                if (Singleton<DataManagers>.Instance.gameData.Weapon_Inven[3] == WeaponNum) // 선택됨
                {
                    UI_SELECT.SetActive(true);
                }
                else
                {
                    UI_SELECT.SetActive(false);
                }
                break;
        }
	}
}
