/*
 * Destroys the projectile when it touches anything except the object named Magnet or objects
 * tagged EnemyHead, Enemy or NPC.
 */
using UnityEngine;

public class MonsterBullet : MonoBehaviour
{
	public int damage{ get; set; }

	void OnTriggerEnter (Collider col) {
		if (col.gameObject.name != "Magnet" && col.gameObject.tag !="EnemyHead" && col.gameObject.tag !="Enemy" && col.gameObject.tag !="NPC")
		{ 
			Destroy (this.gameObject);
		}
	}
}
