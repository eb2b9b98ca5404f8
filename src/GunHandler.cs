using UnityEngine;

/// <summary>
/// Holds the equipped weapon of the first three slots, made from their prefabs, and shows the one in use;
/// the one shown is the player's current gun.
/// </summary>
public class GunHandler : MonoBehaviour
{
	public GameObject[] mainWeapons;
	public GameObject[] secondaryWeapons;
	public GameObject[] meleeWeapons;

	private Gun[] guns = new Gun[3];
	private int current;

	public WEAPON_TYPE wType
	{
		get { return GetCurrentWeapon().wType; }
	}

	void Awake()
	{
		int[] equipped = Singleton<DataManagers>.Instance.gameData.Weapon_Inven;
		guns[0] = Equip(mainWeapons[equipped[0]]);
		guns[1] = Equip(secondaryWeapons[equipped[1]]);
		guns[2] = Equip(meleeWeapons[equipped[2]]);
		// The minigun is the last primary weapon.
		PlayerPrefs.SetInt("MiniGun", equipped[0] == 10 ? 1 : 0);
		SelectMainWeapon();
	}

	Gun Equip(GameObject prefab)
	{
		GameObject weapon = Instantiate(prefab) as GameObject;
		weapon.transform.parent = transform;
		weapon.transform.localPosition = Vector3.zero;
		weapon.transform.localRotation = Quaternion.identity;
		return weapon.GetComponent<Gun>();
	}

	public Gun GetCurrentWeapon()
	{
		return guns[current];
	}

	public void SelectMainWeapon()
	{
		Select(0);
	}

	public void SelectSecondaryWeapon()
	{
		Select(1);
	}

	public void SelectThirdWeapon()
	{
		Select(2);
	}

	void Select(int slot)
	{
		current = slot;
		for (int i = 0; i < guns.Length; i++)
			guns[i].gameObject.SetActive(i == slot);
		GetComponentInParent<FPTController>().currentGun = guns[slot];
	}
}
