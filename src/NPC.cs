using UnityEngine;

/// <summary>
/// An ally of the defence stage. It fires its NPCGun at the nearest living monster in reach and goes
/// when its health runs out, so the monsters after it turn to the other NPC or the beacon.
/// </summary>
public class NPC : MonoBehaviour
{
	public int health = 100;
	public float range = 20f;

	NPCGun gun;
	float timer;

	void Awake()
	{
		gun = GetComponentInChildren<NPCGun>();
	}

	void Update()
	{
		timer += Time.deltaTime;

		if (timer >= gun.effectDisplayTime)
			gun.DisableEffects();

		// A zero timeScale, as under the pause or result panel, stops the firing.
		if (timer >= gun.timeBetweenBullets && gun.Active && Time.timeScale != 0)
		{
			Collider target = NearestMonster();
			if (target != null)
				Shoot(target);
		}
	}

	public void TakeDamage(int amount)
	{
		if (health <= 0)
			return;

		health -= amount;
		if (health <= 0)
			Destroy(gameObject);
	}

	// The body of the nearest monster in reach that is still alive.
	Collider NearestMonster()
	{
		Collider nearest = null;
		float nearestDistance = range;
		foreach (Collider col in Physics.OverlapSphere(transform.position, range))
		{
			if (col.tag != "Enemy")
				continue;

			Monster monster = col.GetComponentInParent<Monster>();
			if (monster == null || monster.currentHealth <= 0)
				continue;

			float distance = Vector3.Distance(transform.position, monster.transform.position);
			if (distance <= nearestDistance)
			{
				nearest = col;
				nearestDistance = distance;
			}
		}
		return nearest;
	}

	void Shoot(Collider target)
	{
		// An empty clip is refilled from the reserve, or from a spare clip once the reserve is gone.
		if (gun.bulletCount <= 0)
		{
			if (gun.allBulletCount > gun.clipCount)
			{
				gun.allBulletCount -= gun.clipCount;
				gun.bulletCount = gun.clipCount;
			}
			else if (gun.allBulletCount > 0)
			{
				gun.bulletCount = gun.allBulletCount;
				gun.allBulletCount = 0;
			}
			else if (gun.clips > 0)
			{
				gun.clips--;
				gun.bulletCount = gun.clipCount;
			}
			else
			{
				return;
			}
		}

		timer = 0f;
		gun.bulletCount--;
		transform.LookAt(new Vector3(target.transform.position.x, transform.position.y, target.transform.position.z), Vector3.up);

		Vector3 direction = target.bounds.center - gun.transform.position;
		RaycastHit hit;
		if (Physics.Raycast(gun.transform.position, direction, out hit))
		{
			if (hit.collider.tag == "Enemy" || hit.collider.tag == "EnemyHead")
			{
				DamagePackage dm = new DamagePackage();
				dm.Damage = gun.damagePerShot;
				dm.Normal = hit.normal;
				dm.Direction = direction;
				dm.Position = hit.point;
				dm.type = "npc";
				hit.collider.SendMessage("OnHit", dm, SendMessageOptions.DontRequireReceiver);
			}
		}

		gun.EnableEffects();
		foreach (ParticleSystem particles in gun.gunParticles)
		{
			particles.Stop();
			particles.Play();
		}
		if (PlayerPrefs.GetInt("GameEFFECT") == 0)
			gun.gunAudio.Play();
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "EnemyBullet")
		{
			// Anything tagged EnemyBullet carries MonsterBullet; Destroy waits for the frame's end.
			MonsterBullet bullet = col.gameObject.GetComponent<MonsterBullet>();
			Destroy(col.gameObject);
			TakeDamage(bullet.damage);
		}
	}
}
