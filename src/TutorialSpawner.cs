/*
 * Runs the fourth tutorial's two monster waves once it has started. The first wave starts on the
 * first such frame. The second starts once GameManager's waveCount reaches 3 or 4, and it also
 * switches the tutorial UI. A waveCount of 6 or more marks the tutorial done. Each wave waits two
 * seconds, then places up to three monsters, one per spawn point.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialSpawner : MonoBehaviour {

	public bool wave1;
	public bool wave2;
	private bool secondWaveStart;
	public Transform spawnPoint1;
	public Transform spawnPoint2;
	public Transform spawnPoint3;
	public List<GameObject> monsterList1= new List<GameObject>();
	public List<GameObject> monsterList2= new List<GameObject>();
	
	void Update () {
		if(GameManager.Instance.fourthTutorialStart){
			if(GameManager.Instance.waveCount>= 6){
				GameManager.Instance.fourthTutorialDone = true;
			}
			if(GameManager.Instance.waveCount >= 3 && GameManager.Instance.waveCount < 5)
				secondWaveStart = true;

			// wave1 and wave2 make each coroutine start only once; because they are public,
			// setting one true beforehand skips that wave.
			if(!wave1){
				StartCoroutine(FirstWave());
				wave1 = true;
			}
			if(secondWaveStart && !wave2 ){
				StartCoroutine(SecondWave());
				wave2 = true;
			}
		}
	}

	IEnumerator FirstWave () {
		yield return new WaitForSeconds(2f);
		// Entry i goes to spawn point i+1; entries after the third are not spawned.
		for(int i =0; i< monsterList1.Count; i++){
			switch(i){
				case 0:
					Instantiate(monsterList1[i], spawnPoint1.position, Quaternion.identity);
					break;
				case 1:
					Instantiate(monsterList1[i], spawnPoint2.position, Quaternion.identity);
					break;
				case 2:
					Instantiate(monsterList1[i], spawnPoint3.position, Quaternion.identity);
					break;
				
			}
		}
		yield return null;
	}
	
	IEnumerator SecondWave () {
		GameManager.Instance.autoTargetUI.SetActive(true);
		GameManager.Instance.scoreUI.SetActive(false);
		GameManager.Instance.fourthLabel.SetActive(false);
		GameManager.Instance.autoTargetLabel.SetActive(true);
		GameManager.Instance.autoTargetArrow.SetActive(true);
		yield return new WaitForSeconds(2f);
		for(int i =0; i< monsterList2.Count; i++){
			switch(i){
				case 0:
					Instantiate(monsterList2[i], spawnPoint1.position, Quaternion.identity);
					break;
				case 1:
					Instantiate(monsterList2[i], spawnPoint2.position, Quaternion.identity);
					break;
				case 2:
					Instantiate(monsterList2[i], spawnPoint3.position, Quaternion.identity);
					break;
				
			}
		}
		yield return null;
	}
	/// <summary>
	/// Returns the first hit point straight below within 1000 units, or the position itself.
	/// </summary>
	private Vector3 DetectGround(Vector3 position)
	{
		RaycastHit ray;
		if(Physics.Raycast(position,-Vector3.up,out ray,1000)){
			return ray.point;
		}
		return position;
	}
}
