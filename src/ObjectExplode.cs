/*
 * A thrown grenade: once armed and the shared GameManager throwGrenade flag is set, it clears that
 * flag, waits grenadeTime, then stops its physics, hides its mesh, shows the explosion effect and
 * sends distance-scaled damage and push to enemies within 5 units. It then releases the player's
 * fireGrenade flag and removes itself two seconds later. checkGround is set when it touches
 * anything not tagged Player and cleared after destruction.
 */
using UnityEngine;
using System.Collections;

public class ObjectExplode : MonoBehaviour {
	
	bool explode;
	public GameObject explodeEffect;
	
	Transform explosionTransform;
	
	float explosionTime;
	
	float explosionRadius = 5.0f;
	float explosionDamage;
	
	FPTController fptController;
	
	public AudioClip explosionSound;
	
	void Awake ()
	{
		// The controller is looked up on TutorialPlayer in tutorial mode and on Player otherwise;
		// that object must exist.
		if (GameManager.Instance.tutorialMode == true) {
			GameObject go = GameObject.Find("TutorialPlayer");
			fptController = go.GetComponent<FPTController>();
		}
		else {
			GameObject go = GameObject.Find("Player");
			fptController = go.GetComponent<FPTController>();
		}
		
		// WeaponDataGet
		GameObject weapon = GameObject.Find("WeaponData");
		Data_Get_Ingame weaponData = weapon.GetComponent<Data_Get_Ingame>();
		
		// Damage comes from slot 0 of the grenade weapon data outside test mode, and is fixed at
		// 50 in test mode.
		if (GameManager.Instance.testMode == false) {
			explosionDamage = weaponData.Weapon4_GetData[0];
		}
		else {
			explosionDamage = 50.0f;
		}
			
		explosionTime = GameManager.Instance.grenadeTime;
	}
	
	void Start ()
	{
		explosionTransform = transform;
		ExplodeBegan();
	}
	
	private void ExplodeBegan ()
	{
		if(explode == true)
			return;
		
		explode = true;
	}
	
	void Update () {
		
		// Both flags are cleared as Explode begins, so one throw starts one coroutine.
		if(explode == true && GameManager.Instance.throwGrenade == true)
		{
			
			StartCoroutine(Explode());
		}
	}
	
	IEnumerator Explode()
	{
		explode = false;
		GameManager.Instance.throwGrenade = false;
		yield return new WaitForSeconds(explosionTime);
		GetComponent<Rigidbody>().Sleep();
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Collider>().enabled = false;
		transform.eulerAngles = Vector3.zero;
		explodeEffect.SetActive(true);
		MeshRenderer mesh = gameObject.GetComponent<MeshRenderer>();
		mesh.enabled = false;
		if (PlayerPrefs.GetInt("effectoff") == 0) {
			audio.PlayOneShot(explosionSound);
		}
		Collider[] colliders = Physics.OverlapSphere (explosionTransform.position, explosionRadius);
		foreach (Collider other in colliders)
        {
			Vector3 closestPoint = other.ClosestPointOnBounds(explosionTransform.position);
			float distance = Vector3.Distance(closestPoint, explosionTransform.position);
			
			// Damage falls off linearly to zero at the radius: with 200 damage, an enemy whose
			// nearest bounds point is 2 units away takes (1 - 0.4) * 200 = 120.
			float hitPoints = 1.0f - Mathf.Clamp01(distance / explosionRadius);
			hitPoints *= explosionDamage;
			if (other.transform.tag == "Enemy") {
				other.GetComponent<Rigidbody>().AddExplosionForce(hitPoints*30.0f, explosionTransform.position, explosionRadius, hitPoints*10.0f);
				other.transform.SendMessage("OnGrenadeHit", hitPoints, SendMessageOptions.DontRequireReceiver);
			}
			else if (other.transform.tag == "EnemyHead") {
				other.GetComponent<Rigidbody>().AddExplosionForce(hitPoints*30.0f, explosionTransform.position, explosionRadius, hitPoints*10.0f);
				other.transform.SendMessage("OnGrenadeHit", hitPoints, SendMessageOptions.DontRequireReceiver);
			}
        }
		fptController.fireGrenade = false;
		yield return new WaitForSeconds(2.0f);
		Destroy(gameObject);
		// Destroy takes effect at the end of the frame, so this line still runs.
		GameManager.Instance.checkGround = false;
	}
	
	void OnCollisionEnter (Collision col)
	{
		if (col.collider.tag != "Player") {
			GameManager.Instance.checkGround = true;
		}
	}
}
