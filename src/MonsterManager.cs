/*
 * Every spawnTime seconds, starting after one interval, clones monster at a random spawn point's
 * position and rotation, unless playerHealth is zero or below.
 */
using UnityEngine;


public class MonsterManager : MonoBehaviour
{
    public int playerHealth;
    public GameObject monster;
    public Transform[] spawnPoints;          
    public float spawnTime = 3f;            

    void Start ()
    {
        InvokeRepeating ("Spawn", spawnTime, spawnTime);
    }
    void Spawn ()
    {
		if(playerHealth <= 0f)
        {
            return;
        }
		int spawnPointIndex = Random.Range(0, spawnPoints.Length);
		Instantiate (monster, spawnPoints[spawnPointIndex].position, spawnPoints[spawnPointIndex].rotation);
    }
}
