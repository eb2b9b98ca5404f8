/*
 * Holds a non-player gun's firing numbers and, on Awake, collects its child particle systems,
 * audio source and light; the effect methods switch only that light.
 */
using UnityEngine;

public class NPCGun : MonoBehaviour {
	
	public int damagePerShot;
	public int clipCount;
	public float timeBetweenBullets;
	public int allBulletCount;
	public int bulletCount;
	float timer;
	
	public ParticleSystem[] gunParticles;
	public AudioSource gunAudio;
	Light gunLight;

	public float effectDisplayTime;
	
	public bool Active = true;
	
	public int clips = 200;

	private void Awake()
	{
		gunParticles = GetComponentsInChildren<ParticleSystem>();
		gunAudio = GetComponentInChildren<AudioSource>();
		gunLight = GetComponentInChildren<Light>();
		// Computed once in Awake, e.g. a 0.2 s interval gives 0.25 s.
		effectDisplayTime = timeBetweenBullets + 0.05f;
	}

	public void EnableEffects()
	{
		gunLight.enabled = true;
	}

	public void DisableEffects()
	{
		gunLight.enabled = false;
	}

	public void SetActive(bool active)
	{
		Active = active;
		gameObject.SetActive(active);
	}

}
