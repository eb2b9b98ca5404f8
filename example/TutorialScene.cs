// The Tutorial scene: the stage rig in tutorial mode, with its look targets, walk boxes, gates, pickups and waves.
// The player starts at the origin facing +z: the look targets 8 to the left and right, the walk boxes 10 and 20
// ahead, the first gate, the pickups from 26 to 38, the second gate and the monsters' spawn points from 60 on.
using UnityEngine;

public static partial class Scenes
{
	static void Tutorial()
	{
		GameManager manager = Manager();
		GameObject gm = manager.gameObject;
		// Each step's label or hint, shown when its step comes.
		manager.firstLabel = Build.Obj("firstLabel", gm, false);
		manager.second1Label = Build.Obj("second1Label", gm, false);
		manager.second2Label = Build.Obj("second2Label", gm, false);
		manager.thirdLabel = Build.Obj("thirdLabel", gm, false);
		manager.third2Label = Build.Obj("third2Label", gm, false);
		manager.third2_1Sprite = Build.Obj("third2_1Sprite", gm, false);
		manager.third2_2Sprite = Build.Obj("third2_2Sprite", gm, false);
		manager.third3Label = Build.Obj("third3Label", gm, false);
		manager.third3_1Sprite = Build.Obj("third3_1Sprite", gm, false);
		manager.fourthLabel = Build.Obj("fourthLabel", gm, false);
		manager.autoTargetUI = Build.Obj("autoTargetUI", gm, false);
		manager.autoTargetLabel = Build.Obj("autoTargetLabel", gm, false);
		manager.autoTargetArrow = Build.Obj("autoTargetArrow", gm, false);
		manager.getGemLabel = Build.Obj("getGemLabel", gm, false);

		Build.Make<FPTouchControllerNGUI>("TouchControl");
		Player(manager, "TutorialPlayer");

		manager.checkLeft = Box("LeftCheck", new Vector3(-8f, 1.6f, 0f));
		manager.checkRight = Box("RightCheck", new Vector3(8f, 1.6f, 0f));
		manager.second1CheckBox = Box("MovingCheck1", new Vector3(0f, 1f, 10f));
		manager.second2CheckBox = Box("MovingCheck2", new Vector3(0f, 1f, 20f));
		manager.gate1 = Build.Obj("Gate1", new Vector3(0f, 1.5f, 23f));
		manager.gate1.AddComponent<Animation>();
		manager.gate2 = Build.Obj("Gate2", new Vector3(0f, 1.5f, 41f));
		manager.gate2.AddComponent<Animation>();
		string[] pickups = { "TutorialBullet", "TutorialMain", "TutorialSecondary", "TutorialMelee", "TutorialGrenade" };
		for (int i = 0; i < pickups.Length; i++)
		{
			BoxCollider pickup = Build.Obj(pickups[i], new Vector3(0f, 0.5f, 26f + 3f * i)).AddComponent<BoxCollider>();
			pickup.tag = pickups[i];
			pickup.isTrigger = true;
		}

		// Only melee monsters (NONE): in tutorial mode a monster has no agent, which Start needs for the other types.
		TutorialSpawner spawner = Build.Make<TutorialSpawner>("TutorialSpawner");
		spawner.spawnPoint1 = Build.Obj("SpawnPoint1", new Vector3(0f, 0f, 60f), spawner.gameObject).transform;
		spawner.spawnPoint2 = Build.Obj("SpawnPoint2", new Vector3(0f, 0f, 64f), spawner.gameObject).transform;
		spawner.spawnPoint3 = Build.Obj("SpawnPoint3", new Vector3(0f, 0f, 68f), spawner.gameObject).transform;
		DropBlockInfo[] drops = Drops();
		for (int i = 0; i < 3; i++)
		{
			spawner.monsterList1.Add(Monster("Zombie" + i, MonsterTYPE.NONE, 50, 10, 10, 3.5f, 1f, drops));
			spawner.monsterList2.Add(Monster("Zombie" + (3 + i), MonsterTYPE.NONE, 75, 10, 10, 3.5f, 1f, drops));
		}
		EngineHost.AddResource("Prefabs/FX/HeadShot", Build.Prefab("HeadShot"));
	}

	/// <summary>A solid box tagged and named for what the tutorial looks for: a look target or a walk box.</summary>
	static GameObject Box(string tag, Vector3 position)
	{
		GameObject box = Build.Obj(tag, position);
		box.tag = tag;
		box.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 1f);
		return box;
	}
}
