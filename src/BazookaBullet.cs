using UnityEngine;
using System.Collections;

/// <summary>
/// The bazooka's rocket: the first thing it hits ends it in an explosion, a monster's part taking the bazooka's
/// damage, double on the head.
/// </summary>
public class BazookaBullet : MonoBehaviour {

	Gun currentGun;
	public GameObject explosion;

	void Awake () {
		currentGun = GameObject.Find("GunPosition").GetComponent<GunHandler>().GetCurrentWeapon();
	}

	void OnCollisionEnter (Collision col)
	{
		if (col.collider.tag == "Enemy") {
			col.collider.SendMessage("OnBazookaHit", currentGun.damagePerShot, SendMessageOptions.DontRequireReceiver);
		}
		if (col.collider.tag == "EnemyHead") {
			col.collider.SendMessage("OnBazookaHit", currentGun.damagePerShot*2, SendMessageOptions.DontRequireReceiver);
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
