/*
 * Once it touches a Magnet-tagged collider, this object eases toward the Player-tagged object
 * every frame from then on.
 */
using UnityEngine;

public class Item : MonoBehaviour {
	
	private Transform target;
	public bool inside;
	
	void Start ()
	{
		target = GameObject.FindWithTag("Player").transform;
	}
	
	void Update () {
		if (inside == true) {
			transform.position = Vector3.Lerp (transform.position, target.position, 10 * Time.deltaTime);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "Magnet") {
			inside = true;
		}
	}
}
