// The defence stage's pieces in the Game scene (stage 6): the NPC allies, the beacon and the defence bosses.
// The NPCs stand either side ahead of the player, the beacon behind; monsters come from 30 ahead (+z).
using UnityEngine;

public static partial class Scenes
{
	static void Defence(BossSpawner bosses)
	{
		Ally("NPC1", new Vector3(-4f, 0f, 2f));
		Ally("NPC2", new Vector3(4f, 0f, 2f));

		GameObject beacon = Target("Beacon", 3f);
		BeaconManager manager = beacon.AddComponent<BeaconManager>();
		manager.beaconHealth = 1000;
		manager.beaconHealthLabel = Build.Label("BeaconHealth", null, manager.beaconHealth.ToString());
		GameManager game = GameObject.Find("GameManager").GetComponent<GameManager>();
		game.beaconHealth = manager.beaconHealthLabel;
		manager.boomEffect = Build.Obj("BoomEffect", beacon, false);
		beacon.transform.position = new Vector3(0f, 0f, -4f);

		// One array of defence bosses for each difficulty 0 to 4, stronger at each, dropping what the stage's bosses drop.
		DropBlockInfo[] drops = bosses.boss1[0].GetComponent<Monster>().itemList.ToArray();
		GameObject[][] levels = new GameObject[5][];
		for (int level = 0; level < 5; level++)
		{
			levels[level] = new GameObject[2];
			for (int i = 0; i < 2; i++)
				levels[level][i] = Monster("DefenceBoss" + level + "_" + i, i == 1 ? MonsterTYPE.BOSS_RANGE : MonsterTYPE.BOSS, 800 + 400 * level, 20 + 5 * level, 300 + 100 * level, 3f, 2f, drops);
		}
		bosses.boss1 = levels[0];
		bosses.boss2 = levels[1];
		bosses.boss3 = levels[2];
		bosses.boss4 = levels[3];
		bosses.boss5 = levels[4];
	}

	/// <summary>An NPC with its gun: a light, particles and a sound on the gun, which fires every 0.4 s.</summary>
	static void Ally(string name, Vector3 position)
	{
		GameObject npc = Target(name, 2.8f);
		npc.tag = "NPC";
		npc.AddComponent<NPC>().health = 300;

		GameObject gunObject = Build.Obj("Gun", new Vector3(0f, 1.5f, 0.3f), npc);
		gunObject.AddComponent<Light>().enabled = false;
		gunObject.AddComponent<ParticleSystem>();
		gunObject.AddComponent<AudioSource>();
		NPCGun gun = gunObject.AddComponent<NPCGun>();
		gun.damagePerShot = 15;
		gun.timeBetweenBullets = 0.4f;
		gun.clipCount = 30;
		gun.bulletCount = 30;
		gun.allBulletCount = 90;
		npc.transform.position = position;
	}

	/// <summary>What monsters go for: a solid box standing on the ground, and within it, the trigger box tagged NPCHitted
	/// that their rays (at 2.3 high) look for. The solid box is on Ignore Raycast, so rays stop at the NPCHitted box,
	/// while the monsters' bullets meet the solid box as soon as the NPCHitted one. Built at the origin.</summary>
	static GameObject Target(string name, float height)
	{
		GameObject target = Build.Obj(name);
		target.layer = LayerMask.NameToLayer("Ignore Raycast");
		BoxCollider body = target.AddComponent<BoxCollider>();
		body.center = new Vector3(0f, height / 2f, 0f);
		body.size = new Vector3(1.2f, height, 1.2f);

		BoxCollider hitted = Build.Obj("NPCHitted", target).AddComponent<BoxCollider>();
		hitted.tag = "NPCHitted";
		hitted.isTrigger = true;
		hitted.center = body.center;
		hitted.size = body.size;
		return target;
	}
}
