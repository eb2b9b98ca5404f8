/*
 * Follows the target's x and z after other updates, keeping its own height.
 */
using UnityEngine;

public class RadarCamera : MonoBehaviour {
	
	public Transform target;
	
	void LateUpdate(){
		transform.position = new Vector3(target.position.x, transform.position.y, target.position.z);
	}
}
