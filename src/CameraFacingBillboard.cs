/*
 * Each frame, aims the object at a point with the FPSCamera's x and y and its own z.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
	public GameObject cameraToLookAt;
	void Start() {
				cameraToLookAt = GameObject.Find ("FPSCamera");
		}
	void Update() 
	{
				Vector3 v = cameraToLookAt.transform.position - transform.position;
				v.x = v.y = 0.0f;
				transform.LookAt (cameraToLookAt.transform.position - v); 

		}

}
