/*
 * A projectile that, on collision, sends the current gun's per-shot damage to Enemy colliders and
 * double damage to EnemyHead ones, freezes, shows its explosion child and destroys itself 0.2
 * seconds later.
 */
using UnityEngine;
using System.Collections;

public class LaserBullet : MonoBehaviour {
	
	Gun currentGun;
	public GameObject explosion;
	// Use this for initialization
	void Awake () {
		// The gun is captured in Awake, so the weapon held at spawn sets the damage.
		GameObject go = GameObject.Find("GunPosition");
		GunHandler gunhandler = go.GetComponent<GunHandler>();
		currentGun = gunhandler.GetCurrentWeapon();
	}
	
	void OnCollisionEnter (Collision col)
	{
		// 데미지.
		// 적이냐.
		if (col.collider.tag == "Enemy") {
			col.collider.SendMessage("OnLaserHit", currentGun.damagePerShot, SendMessageOptions.DontRequireReceiver);
		}
		
		if (col.collider.tag == "EnemyHead") {
			col.collider.SendMessage("OnLaserHit", currentGun.damagePerShot*2, SendMessageOptions.DontRequireReceiver);
		}
		
		GetComponent<Rigidbody>().isKinematic = true;
		explosion.SetActive(true);
		
		StartCoroutine(deleteExplosion());
	}
	
	IEnumerator deleteExplosion()
	{
		yield return new WaitForSeconds(0.2f);
		Destroy(gameObject);
	}
}
