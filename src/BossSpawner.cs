/*
 * Spawns a boss when GameManager raises one of two flags, polled in Update. A boss alert picks
 * from boss1 by stage level; a defence-mode request, unless check is set, picks at random from the
 * array for the current stage. Each boss lands at a random point in a random spawn area, dropped
 * onto the ground by DetectGround.
 */
using UnityEngine;

public class BossSpawner : MonoBehaviour {
	
    public GameObject[] boss1;
	public GameObject[] boss2;
	public GameObject[] boss3;
	public GameObject[] boss4;
	public GameObject[] boss5;


	public Transform[] spawnPositions;
	
	public bool check = false;

	void Update () {

		// 보스 보스 보라고 뜨고나서 팡! 이라고 스폰대면 
		if(GameManager.Instance.bossAlertFlag){
			int random = Random.Range(0, spawnPositions.Length);
			// The offset is a whole number within half the area's local scale on x and z; a scale
			// of 5 on x gives bounds of -2 and 2.
			Vector3 pos = DetectGround(spawnPositions[random].position + new Vector3(Random.Range(-((int)spawnPositions[random].localScale.x / 2), (int)spawnPositions[random].localScale.x / 2), 0.0f, Random.Range((int)-(spawnPositions[random].localScale.z / 2), (int)spawnPositions[random].localScale.z / 2)));

			if(GameManager.Instance.stageLevel == 3){
				Instantiate(boss1[2], pos, Quaternion.identity);	
			}else{
				Instantiate(boss1[GameManager.Instance.stageLevel], pos, Quaternion.identity);
			}
				
				
			GameManager.Instance.bossAlertFlag = false;

		}else if(GameManager.Instance.defenceModeBossOn){
			// Cleared before check is tested, so a request that arrives while check is set is
			// dropped rather than held.
			GameManager.Instance.defenceModeBossOn = false;
			if(check == false){
				int random = Random.Range(0, spawnPositions.Length);
				Vector3 pos = DetectGround(spawnPositions[random].position + new Vector3(Random.Range(-((int)spawnPositions[random].localScale.x / 2), (int)spawnPositions[random].localScale.x / 2), 0.0f, Random.Range((int)-(spawnPositions[random].localScale.z / 2), (int)spawnPositions[random].localScale.z / 2)));
				switch(GameManager.Instance.stageLevel){
				case 0 :
					int ran = Random.Range(0, boss1.Length);
					Instantiate(boss1[ran], pos, Quaternion.identity);
					break;
				case 1 :
					ran = Random.Range(0, boss2.Length);
					Instantiate(boss2[ran], pos, Quaternion.identity);
					break;
				case 2 :
					ran = Random.Range(0, boss3.Length);
					Instantiate(boss3[ran], pos, Quaternion.identity);
					break;
				case 3 :
					ran = Random.Range(0, boss4.Length);
					Instantiate(boss4[ran], pos, Quaternion.identity);
					break;
				case 4 :
					ran = Random.Range(0, boss5.Length);
					Instantiate(boss5[ran], pos, Quaternion.identity);
					break;
				// Stage levels outside 0 to 4 spawn nothing, but check is still set below.
				default : break;
				}

				// One boss for each 20th spawn: the next monster spawn re-arms the check.
				check = true;
				
			}
									
		}
	}
		
	void OnDrawGizmos()
	{
	}
	
	/// <summary>
	/// Casts up to 1000 units downward; with no hit, the position is returned unchanged.
	/// </summary>
	private Vector3 DetectGround(Vector3 position)
	{
		RaycastHit hit;
		
		if (Physics.Raycast (position, -Vector3.up, out hit, 1000.0f)){
			return hit.point;
		}
		
		return position;
	}
		
}
