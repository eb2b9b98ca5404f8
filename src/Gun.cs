using UnityEngine;

/// <summary>
/// A weapon in the player's hand. Outside test mode its damage, interval and clip size come from the WeaponData
/// table of its slot; it starts with a full clip and the reserve set on it.
/// </summary>
public class Gun : MonoBehaviour
{
	public WEAPON_TYPE wType;
	// 0 rifle, 1 shotgun, 2 bazooka, 3 sniper
	public int mainWeaponType;
	// 0 machine gun, 1 laser
	public int secondWeaponType;
	public bool zoom;
	public int damagePerShot;
	public float timeBetweenBullets;
	public int clipCount;
	public int bulletCount;
	public int allBulletCount;
	public ParticleSystem gunParticles;
	public AudioSource gunAudio;
	public Animator gunAnimator;
	Light gunLight;

	void Awake()
	{
		gunLight = GetComponentInChildren<Light>();
		if (GameManager.Instance.testMode == false)
		{
			Data_Get_Ingame data = GameObject.Find("WeaponData").GetComponent<Data_Get_Ingame>();
			switch (wType)
			{
			case WEAPON_TYPE.PRIMARY_WEAPON:
				SetStats(data.Weapon1_GetData, true);
				break;
			case WEAPON_TYPE.SECONDARY_WEAPON:
				SetStats(data.Weapon2_GetData, true);
				break;
			case WEAPON_TYPE.MELEE_WEAPON:
				SetStats(data.Weapon3_GetData, false);
				break;
			}
		}
		bulletCount = clipCount;
	}

	void SetStats(float[] stats, bool hasClip)
	{
		damagePerShot = (int)stats[0];
		timeBetweenBullets = stats[1];
		if (hasClip)
			clipCount = (int)stats[2];
	}

	public void EnableEffects()
	{
		gunLight.enabled = true;
	}

	public void DisableEffects()
	{
		gunLight.enabled = false;
	}
}
