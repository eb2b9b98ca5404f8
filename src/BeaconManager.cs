/*
 * Wears down a beacon's health as enemy bullets hit it. OnTriggerEnter destroys each bullet tagged
 * EnemyBullet and passes its damage to TakeDamage; at zero, Destroyed sets the shared GameManager
 * state to OVER and shows the explosion and the game-over message.
 */
using UnityEngine;
using System.Collections;

public class BeaconManager : MonoBehaviour {

	public int beaconHealth;
	public UILabel beaconHealthLabel;
	public GameObject boomEffect;
	
	/// <summary>
	/// Set first in Destroyed, so further hits never start the coroutine again.
	/// </summary>
	bool isDestroyed;
	
	void Start () {
		isDestroyed = false;
	
	}
	
	public void TakeDamage(int amount){
		beaconHealth -= amount;
		beaconHealthLabel.text = beaconHealth.ToString ();
		// The label still updates below zero. The beacon falls once, and not once the game is over or cleared.
		if(beaconHealth <= 0 && !isDestroyed && GameManager.Instance.gameOverFlag == false && GameManager.Instance.state != GAME_STATE.MISSIONCLEAR){	
			StartCoroutine(Destroyed());
		}
	}
	
	IEnumerator Destroyed(){
		isDestroyed = true;
		GameManager.Instance.state = GAME_STATE.OVER;
		boomEffect.SetActive(true);
		GameManager.Instance.showGameOverMessage();
		yield return null;
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "EnemyBullet"){
			MonsterBullet bullet = col.gameObject.GetComponent<MonsterBullet>();
			Destroy(col.gameObject);
			TakeDamage(bullet.damage);
		}
	}
}
