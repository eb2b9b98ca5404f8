using UnityEngine;

/// <summary>
/// On a monster's body or head collider: hands the hits sent to that part on to its Monster.
/// </summary>
public class MonsterHitBox : MonoBehaviour
{
	Monster monster;

	void Awake()
	{
		monster = GetComponentInParent<Monster>();
	}

	void OnHit(DamagePackage dm)
	{
		monster.TakeDamage(dm);
	}

	void OnLaserHit(int damage)
	{
		monster.TakeLaserDamage(damage);
	}

	void OnBazookaHit(int damage)
	{
		monster.TakeBazookaDamage(damage);
	}

	void OnGrenadeHit(float damage)
	{
		monster.TakeGrenadeDamage(damage);
	}
}
