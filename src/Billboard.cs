/*
 * Each frame turns this object to the main camera's level facing, keeping it upright.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {
	
	private Transform myTransform;
	
	void Start ()
	{
		myTransform = transform;
	}
	
	void Update () {
		
		Vector3 forward = Camera.main.transform.forward;
		forward.y = 0;
	  
		myTransform.rotation = Quaternion.LookRotation(forward);
		
	}
}
