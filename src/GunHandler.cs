using UnityEngine;

public class GunHandler : MonoBehaviour
{
	public WEAPON_TYPE wType;

	public Gun GetCurrentWeapon()
	{
		return null;
	}

	public void SelectMainWeapon()
	{
	}

	public void SelectSecondaryWeapon()
	{
	}

	public void SelectThirdWeapon()
	{
	}
}
