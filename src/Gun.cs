using UnityEngine;

public class Gun : MonoBehaviour
{
	public WEAPON_TYPE wType;
	public int mainWeaponType;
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

	public void EnableEffects()
	{
	}

	public void DisableEffects()
	{
	}
}
