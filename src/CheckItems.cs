/*
 * Handles the player's pickups on trigger contact. In tutorial mode, tagged pickups set
 * GameManager flags, and the three weapon tags also call GameManager's matching weapon method.
 * Otherwise, health, ammo and block pickups change PlayerHealth, the current gun's bullet count or
 * GameManager's block list. Pickup sounds play only when the GameEFFECT preference is 0, and a
 * health pickup flashes healImage, which Update then fades out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CheckItems : MonoBehaviour {
	
	public FPTController player;
	public PlayerHealth playerHealth;
	public UISprite healImage;
	private bool getHealItem;
	private bool getHealth;
	private bool getBullet;
	private bool getBlock;
	AudioSource audioSource;
	public AudioClip getBulletSound;
	public AudioClip getHealthSound;
	public AudioClip getMatSound;

	private Gun currentGun;

	public float flashSpeed = 5f;
	public Color flashColour = new Color(0f, 1f, 0f, 1f);
	
	
	void Start () {
		player = GetComponent<FPTController>();
		playerHealth = GetComponent<PlayerHealth>();
		audioSource = GetComponent<AudioSource>();
	}

	private void CheckWeaponType(){
		currentGun = player.gunHandler.GetCurrentWeapon();
	}
	
	/// <summary>
	/// A health pickup sets getHealItem, and every Update clears it at the end, so healImage shows
	/// flashColour for one frame and then lerps toward clear at flashSpeed per second.
	/// </summary>
	void Update () {
		if (getHealItem)
			healImage.color = flashColour;
		else
			healImage.color = Color.Lerp(healImage.color,Color.clear, flashSpeed * Time.deltaTime);
		getHealItem = false;
	}

	void OnTriggerEnter(Collider col) {

		if(GameManager.Instance.tutorialMode){
				if (col.tag=="TutorialBullet"){
				Debug.Log("bullet");
					GameManager.Instance.getBullet = true;
					Destroy(col.gameObject);
				}

				else if(col.tag == "TutorialMain"){
				Debug.Log("main");
					Destroy(col.gameObject);
					GameManager.Instance.getMainGun = true;
					GameManager.Instance.FirstWeapon();
				}

				else if(col.tag =="TutorialSecondary"){
				Debug.Log("Second");
				Destroy(col.gameObject);
					GameManager.Instance.getSecondaryGun = true;
					GameManager.Instance.SecondWeapon();
				}

				else if(col.tag == "TutorialMelee"){
				Debug.Log("Knife");
				Destroy(col.gameObject);
					GameManager.Instance.getMeleeWeapon = true;
					GameManager.Instance.ThirdWeapon();
				}
			

				else if(col.tag == "TutorialGrenade"){
				Debug.Log("Grenade");
				Destroy(col.gameObject);
					GameManager.Instance.getGrenade = true;
				}
		}
		else{
			// Refreshes currentGun from the gun handler before the ammo branch reads its weapon
			// type.
			CheckWeaponType();
			if (col.tag=="Health")
			{
				if( PlayerPrefs.GetInt("GameEFFECT") ==0){
					audioSource.PlayOneShot(getHealthSound);
				}
				
				getHealth = true;
				getHealItem = true;
				// Adds 10% of startingHealth, so 100 starting and 50 current gives 60; a value
				// already above startingHealth is set back to it instead.
				if(playerHealth.currentHealth > playerHealth.startingHealth){
					playerHealth.currentHealth = playerHealth.startingHealth;
				}else{
					playerHealth.currentHealth += playerHealth.startingHealth*0.1f;
				}
				playerHealth.setPlayerHealthSlider();
				StartCoroutine("DestroyObject",col.gameObject);
			}
			else if (col.tag=="Bullet"){
				getBullet = true;
				
				//if weapon is not melee weapon add 1 clip 
				if(currentGun.wType != WEAPON_TYPE.MELEE_WEAPON){
					if( PlayerPrefs.GetInt("GameEFFECT") ==0){
						audioSource.PlayOneShot(getBulletSound);
					}
					// Adds one clip's worth of bullets to the reserve; melee weapons get nothing,
					// but the pickup is still destroyed.
					player.currentGun.allBulletCount += player.currentGun.clipCount;
				}
				StartCoroutine("DestroyObject",col.gameObject);
			}
			
			else if(col.tag =="Block"){
				CheckBlockItems(col);
			}
		}
	}

	/// <summary>
	/// Destroys the pickup, then yields one frame; it is started by its name string, so renaming
	/// the method breaks those StartCoroutine calls.
	/// </summary>
	IEnumerator DestroyObject(GameObject obj){
		Destroy(obj);
		yield return null;
	}

	private void SetItemFlag()
	{
		if (getHealth)
			getHealth = false;
		if (getBullet)
			getBullet = false;
		if(getBlock)
			getBlock = false;

	}

	void CheckBlockItems(Collider col){

		getBlock = true;
		// The name is read before Destroy and is what gets recorded in GameManager.blocks.
		string obName = col.gameObject.name;
		Destroy(col.gameObject);
		Debug.Log(obName);
		if( PlayerPrefs.GetInt("GameEFFECT") ==0){
			audioSource.PlayOneShot(getMatSound);
		}
		GameManager.Instance.blocks.Add(obName);
	}
}
