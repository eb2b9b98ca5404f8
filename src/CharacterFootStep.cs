/*
 * Plays a random footstep clip from this object's AudioSource each time the grounded character has
 * covered Delay units of movement, measured from the CharacterController's speed.
 */
using UnityEngine;

public class CharacterFootStep : MonoBehaviour {
	private AudioSource footAudio;
	private float delay;
	private CharacterController controller;
	public AudioClip[] footSteps;
	public float Delay=3f;

	// Use this for initialization
	void Start () {
		controller = GetComponent<CharacterController>();
		footAudio = GetComponent<AudioSource> ();
	}

	private void PlaySound(){
		if(footSteps.Length > 0 && PlayerPrefs.GetInt("GameEFFECT") ==0 ){
			footAudio.PlayOneShot(footSteps[Random.Range(0,footSteps.Length)]);
		}
	}

	void Update(){
		if(!controller){
			return;
		}

		float mag = controller.velocity.magnitude;
	
		if(controller.isGrounded && delay >= Delay){
			PlaySound();
			delay = 0;
		}
		if(delay < Delay){
			// Example: Delay 3 at speed 6 gives one step every 0.5 seconds; the count stops at
			// Delay while airborne.
			delay+= mag*Time.deltaTime;
			
		}
	}
}
