/*
 * Spawns monsters from monsterList at random ground points inside the spawner's x/z scale. It
 * keeps the live count under MaxObject and waits at least TimeSpawn seconds between spawns. Update
 * does nothing while boss mode is on or PlayerEnter is false. Defence mode takes its interval and
 * cap from the stage level in Start and picks from the whole list. Otherwise the GameManager kill
 * count sets spawnLevel, which narrows the pick to a window of three or four list entries.
 */
using UnityEngine;
using System.Collections.Generic;


public class MonsterSpawner : MonoBehaviour 
{
	public int spawnLevel;
	public List<GameObject> monsterList= new List<GameObject>();
 	public float TimeSpawn = 3f;
 	public int MaxObject = 10;
 	public string PlayerTag = "Player";
	private float lastSpawnTime;
	private int indexSpawn;
	private List<GameObject> spawnList= new List<GameObject>();
	public bool OnActive;
	public bool PlayerEnter = true;
	public BossSpawner bossS;
	int ObjectsNumber;

	void Start()
	{
		lastSpawnTime = Time.time;
		// Stage levels outside 0 to 4 keep the inspector values of TimeSpawn and MaxObject.
		if(GameManager.Instance.defenceMode){
			switch(GameManager.Instance.stageLevel){
				case 0:
					TimeSpawn = 12f;
					MaxObject = 8;
					break;
				case 1:
					TimeSpawn = 8f;
					MaxObject = 8;
					break;
				case 2:
					TimeSpawn = 15f;
					MaxObject = 6;
					break;
				case 3:
					TimeSpawn = 4f;
					MaxObject = 10;
					break;
				case 4:
					TimeSpawn = 10f;
					MaxObject = 8;
					break;
			}
		}
	}

	void Update()
	{
		if(GameManager.Instance.bossModeOn){
			return;
		}

		OnActive = false;

		if(PlayerEnter){
			OnActive = true;
		}

		if(!OnActive){
			return;
		}

		// indexSpawn starts at 0 and is re-rolled after each normal-mode spawn; when that entry is
		// empty the whole frame is skipped, including the level check.
		if(monsterList[indexSpawn]==null){
			return;
		}

		// Counts the spawnList entries that are not destroyed; spawned objects are only ever added
		// to the list, so a destroyed monster frees its slot only through Unity's null comparison.
		ObjectExistCheck();

		// Defence mode keeps under its stage's MaxObject cap and picks from the whole list; each
		// spawn adds to the boss counter, drops a boss request left from the count before it and
		// resets bossS.check, so one boss comes at each 20th spawn.
		if(GameManager.Instance.defenceMode){
			if(ObjectsNumber<MaxObject&& Time.time> lastSpawnTime + TimeSpawn)
			{
				lastSpawnTime = Time.time;
				// The offset is a random whole number in each of x and z; with localScale.x 10 the
				// range is -5 to 4, since the int upper bound is exclusive.
				Vector3 spawnPosition=DetectGround(transform.position + new Vector3 (Random.Range ((int)(-transform.localScale.x / 2),(int)(transform.localScale.x / 2)), 0, Random.Range ((int)(-transform.localScale.z / 2), (int)(transform.localScale.z / 2))));
				int spawnIndex=Random.Range(0,monsterList.Count);
				spawnList.Add((GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity));
				GameManager.Instance.defenceModeBossCount++;
				GameManager.Instance.defenceModeBossOn = false;
				bossS.check = false;
			}
		}
		else{
			if(ObjectsNumber<MaxObject&& Time.time> lastSpawnTime + TimeSpawn)
			{
				lastSpawnTime = Time.time;
				GameObject monster = null;
				Vector3 spawnPosition=DetectGround(transform.position + new Vector3 (Random.Range ((int)(-transform.localScale.x / 2),(int)(transform.localScale.x / 2)), 0, Random.Range ((int)(-transform.localScale.z / 2), (int)(transform.localScale.z / 2))));
				// Level n picks list index n to n+2, and level 9 picks 8 to 11, so the list needs
				// at least 12 entries; a spawnLevel outside 0 to 9 leaves monster null and nothing
				// is added.
				switch(spawnLevel){
					case 0:
					
						int spawnIndex=Random.Range(0,2);
						monster = (GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity);
						break;
					case 1:
						spawnIndex=Random.Range(1,4);
						monster = (GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity);
						break;
					case 2:
						spawnIndex=Random.Range(2,5);
						monster = (GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity);
						break;
					case 3:
						spawnIndex=Random.Range(3,6);
						monster = (GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity);
						break;
					case 4:
						spawnIndex=Random.Range(4,7);
						monster = (GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity);
						break;
					case 5:
						spawnIndex=Random.Range(5,8);
						monster = (GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity);
						break;
					case 6:
						spawnIndex=Random.Range(6,9);
						monster = (GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity);
						break;
					case 7:
						spawnIndex=Random.Range(7,10);
						monster = (GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity);
						break;
					case 8:
						spawnIndex=Random.Range(8,11);
						monster = (GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity);
						break;
					case 9:
						spawnIndex=Random.Range(8,12);
						monster = (GameObject)Instantiate(monsterList[spawnIndex],spawnPosition,Quaternion.identity);
						break;
				}


				if(monster){
					spawnList.Add (monster);
				}
				indexSpawn = Random.Range(0, monsterList.Count );
			}
			// Runs after the spawn attempt, so a new kill count changes the pick from the next
			// spawn on; for example, 35 kills gives level 3, which means indices 3 to 5.
			CheckSpawnLevel();
		}
	}

	void CheckSpawnLevel()
	{ 
		int count = GameManager.Instance.killCount;
		if(count<10){
			spawnLevel = 0;
		}
		if(count>=10&&count<20){
			spawnLevel = 1;
		}
		if(count>=20&&count<30){
			spawnLevel = 2;
		}
		if(count>=30&&count<40){
			spawnLevel = 3;
		}
		if(count>=40&&count<50){
			spawnLevel = 4;
		}
		if(count>=50&&count<60){
			spawnLevel = 5;
		}
		if(count>=60&&count<70){
			spawnLevel = 6;
		}
		if(count>=70&&count<80){
			spawnLevel = 7;
		}
		if(count>=80&&count<90){
			spawnLevel = 8;
		}
		if(count>=90){
			spawnLevel = 9;
		}
	}

	void ObjectExistCheck()
	{
		ObjectsNumber=0;
		foreach(GameObject spawned in spawnList)
		{
			if(spawned!=null)
			{
					ObjectsNumber++;
			}
		}



	}




	void OnDrawGizmos()
	{

	}

	/// <summary>
	/// Casts straight down up to 1000 units and returns the hit point, or the unchanged position if
	/// nothing is hit.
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
