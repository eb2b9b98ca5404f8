// The stage scene, Game: ground, the player's rig and weapons, the touch controls, the spawners with their
// monster and boss prefabs, items and bullets. Sizes in metres: the ground's top is y 0, the player stands 2.6 high
// with the camera at 1.6, monsters come from 30 ahead (+z).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The monster spawner stands here, 5 m above the ground and 30 m ahead. Game puts the boss
	/// positions 5 m further on, at z 35, and the defence stage's allies (z 2) and beacon (z -4)
	/// stand between this point and the player at the origin.
	/// </summary>
	static readonly Vector3 SpawnPoint = new Vector3(0f, 5f, 30f);
	/// <summary>The stages' names, in stage order, for map select and the missions.</summary>
	static readonly string[] StageNames = { "Downtown", "Military", "Desert", "Warehouse", "Factory", "Endless", "Line of Defence", "Blockade City" };

	/// <summary>The ground, the weapon table and GameManager with its HUD: what a stage and the tutorial share.</summary>
	static GameManager Manager()
	{
		// The box is 1 m thick and centred at y -0.5, so its top face is y 0. It reaches from -100
		// to 100 along x and z, well past the spawn points at z 30 and 35.
		GameObject ground = Build.Obj("Ground", new Vector3(0f, -0.5f, 0f));
		ground.tag = "Scene";
		ground.AddComponent<BoxCollider>().size = new Vector3(200f, 1f, 200f);

		Build.Make<Data_Get_Ingame>("WeaponData");
		GameObject gm = Build.Obj("GameManager");
		gm.AddComponent<AudioSource>();
		MissionManager missions = gm.AddComponent<MissionManager>();
		// One StageMission for each name in StageNames, in the same order, so mission index i goes
		// with stage i.
		missions.missionManager = Missions();
		GameManager manager = gm.AddComponent<GameManager>();
		manager.missionMgr = missions;
		manager.grenadeTime = 2f;
		// The kill labels start hidden and the mission popup starts shown. Each tween calls the
		// named method on the GameManager object when its fade ends, so these strings must match
		// method names of a script on that object.
		manager.kill20Zombies = Fading("Kill20Zombies", gm, "FinishiKillLabel", false);
		manager.killBoss = Fading("KillBoss", gm, "FinishiBossKillLabel", false);
		manager.missionPopUp = Fading("MissionPopUp", gm, "FinishPopUp", true);
		manager.bossAlertLabel = Build.Obj("BossAlert", gm, false);
		manager.resultPanel = Build.Make<UIPanel>("ResultPanel", gm);
		manager.resultPanel.gameObject.SetActive(false);
		// Pieces the game only turns on: they start hidden.
		manager.ADButton = Build.Obj("ADButton", manager.resultPanel.gameObject, false);
		// Both children are themselves inactive, so turning the result panel on still leaves them
		// hidden until each is turned on alone.
		manager.doubleGoldSprite = Build.Obj("doubleGoldSprite", manager.resultPanel.gameObject, false);
		manager.tutorialPanel = Build.Make<UIPanel>("TutorialPanel", gm);
		manager.tutorialPanel.gameObject.SetActive(false);
		// BGM is found here, not built. The only BGM object is made by MainScene, so building Game
		// needs it still present from Main. When Find returns null, the GetComponent call throws a
		// NullReferenceException.
		manager.mainBgm = GameObject.Find("BGM").GetComponent<AudioSource>();
		manager.pausePanel = Build.Make<UIPanel>("PausePanel", gm);
		manager.pausePanel.gameObject.SetActive(false);
		manager.miniGunUI = Build.Make<UIPanel>("MiniGunUI", gm);
		manager.miniGunUI.gameObject.SetActive(false);
		manager.sensitivitySlider = Build.Make<UISlider>("SensitivitySlider", gm);
		manager.sensitivitySlider.eventReceiver = gm;
		Build.Sprite("Auto_Background", gm);
		// The ad script and the manager point at each other: ad.mgr here and manager.UNITYAD just
		// below.
		UnityAds_CymelixInGame ad = Build.Make<UnityAds_CymelixInGame>("InGameAD", gm);
		ad.AD_ID = "unity-ads-game";
		ad.mgr = manager;
		manager.UNITYAD = ad;
		return manager;
	}

	/// <summary>
	/// Order matters here. Player must exist before the radar looks it up by name, and the boss
	/// prefabs must exist before Defence reads their drops.
	/// </summary>
	static void Game()
	{
		GameManager manager = Manager();
		Build.Make<FPTouchControllerNGUI>("TouchControl");
		Player(manager, "Player");

		MonsterSpawner spawner = Build.Make<MonsterSpawner>("MonsterSpawner");
		spawner.transform.position = SpawnPoint;
		BossSpawner bosses = Build.Make<BossSpawner>("BossSpawner");
		spawner.bossS = bosses;
		// Bosses come from behind the monsters' spawn point, so none lands on a monster standing there.
		Vector3 bossPoint = SpawnPoint + new Vector3(0f, 0f, 5f);
		// Both boss positions share the one point (0, 5, 35), and both are children of the boss
		// spawner.
		bosses.spawnPositions = new[] { Build.Obj("BossPosition0", bossPoint, bosses.gameObject).transform, Build.Obj("BossPosition1", bossPoint, bosses.gameObject).transform };

		GameObject radar = Build.Obj("RadarCamera", new Vector3(0f, 40f, 0f));
		radar.AddComponent<Camera>();
		// GameObject.Find sees only active objects, so the player built above must stay active.
		// The radar camera sits 40 m above the origin.
		radar.AddComponent<RadarCamera>().target = GameObject.Find("Player").transform;

		// One drop table of 23 entries is shared by every zombie, and the bosses take three of its
		// entries.
		DropBlockInfo[] drops = Drops();
		for (int i = 0; i < 12; i++)
		{
			// Every third zombie shoots: i % 3 == 2 holds for i = 2, 5, 8 and 11, so 4 of the 12
			// are ranged. Stats grow with i: Zombie0 has 100 health, 10 damage and 10 gold, and
			// Zombie11 has 320, 21 and 32.
			bool ranged = i % 3 == 2;
			spawner.monsterList.Add(Monster("Zombie" + i, ranged ? MonsterTYPE.RANGE : MonsterTYPE.NONE, 100 + 20 * i, 10 + i, 10 + 2 * i, 3.5f, 1f, drops));
		}
		// A second, slow spawner of the first monster, beside the stage's own.
		MonsterManager extra = Build.Make<MonsterManager>("MonsterManager");
		// This spawner reuses Zombie0 with a spawnTime of 20. Its spawn point (5, 0, 30) is 5 m
		// beside the main one and on the ground rather than 5 m up.
		extra.monster = spawner.monsterList[0];
		extra.spawnPoints = new[] { Build.Obj("ManagerSpawnPoint", new Vector3(5f, 0f, 30f), extra.gameObject).transform };
		extra.spawnTime = 20f;
		extra.playerHealth = 100;
		// The three bosses have 500, 800 and 1100 health, and Boss1 is the ranged one. Each drops
		// table entries 1 to 3, the materials m1, m2 and m3. Defence reads boss1[0]'s drops, so
		// these must be built before it runs.
		bosses.boss1 = new GameObject[3];
		for (int i = 0; i < 3; i++)
			bosses.boss1[i] = Monster("Boss" + i, i == 1 ? MonsterTYPE.BOSS_RANGE : MonsterTYPE.BOSS, 500 + 300 * i, 20, 300, 3f, 2f, new[] { drops[1], drops[2], drops[3] });

		// The monsters' bullet is a 0.2 m trigger sphere on a Rigidbody with gravity off. It is
		// registered with EngineHost under the resource path given, as is the HeadShot effect.
		GameObject zombieBullet = Build.Prefab("ZombieBullet");
		zombieBullet.tag = "EnemyBullet";
		zombieBullet.AddComponent<SphereCollider>().isTrigger = true;
		zombieBullet.GetComponent<SphereCollider>().radius = 0.2f;
		zombieBullet.AddComponent<Rigidbody>().useGravity = false;
		zombieBullet.AddComponent<MonsterBullet>();
		EngineHost.AddResource("Prefabs/Monster/Object/ZombieBullet", zombieBullet);
		EngineHost.AddResource("Prefabs/FX/HeadShot", Build.Prefab("HeadShot"));
		// Index 6 in StageNames is Line of Defence. GetInt returns 0 for an unset key, so without
		// a saved stage the plain stage is built.
		if (PlayerPrefs.GetInt("S_STAGE") == 6)
			Defence(bosses);
	}

	/// <summary>A label that fades out, then calls the GameManager's handler for its end.</summary>
	static GameObject Fading(string name, GameObject manager, string whenFinished, bool active)
	{
		GameObject label = Build.Obj(name, manager, active);
		TweenAlpha tween = label.AddComponent<TweenAlpha>();
		tween.eventReceiver = manager;
		tween.callWhenFinished = whenFinished;
		return label;
	}

	/// <summary>The kill target and reward of each stage at easy, normal and hard.</summary>
	static MissionManager.StageMission[] Missions()
	{
		// Targets and rewards grow with the stage index. Stage 0 (Downtown) gives 10, 20 and 30
		// for 1000, 2000 and 3000. Stage 7 (Blockade City) gives 45, 55 and 65 for 4500, 6900 and
		// 10000. The normal level is held in the field noraml.
		MissionManager.StageMission[] stages = new MissionManager.StageMission[StageNames.Length];
		for (int i = 0; i < StageNames.Length; i++)
			stages[i] = new MissionManager.StageMission {
				stageName = StageNames[i],
				easy = new MissionManager.Mission { mission = 10 + 5 * i, reward = 1000 + 500 * i },
				noraml = new MissionManager.Mission { mission = 20 + 5 * i, reward = 2000 + 700 * i },
				hard = new MissionManager.Mission { mission = 30 + 5 * i, reward = 3000 + 1000 * i } };
		return stages;
	}

	/// <summary>The player's rig, named Player in a stage and TutorialPlayer in the tutorial.</summary>
	static void Player(GameManager manager, string name)
	{
		GameObject player = Build.Obj(name);
		player.tag = "Player";
		CharacterController controller = player.AddComponent<CharacterController>();
		controller.center = new Vector3(0f, 1.3f, 0f);
		controller.height = 2.6f;
		player.AddComponent<AudioSource>();
		manager.playerHealth = player.AddComponent<PlayerHealth>();
		manager.playerHealth.bloodImage = Build.Obj("bloodImage", player, false);
		FPTController fpt = player.AddComponent<FPTController>();
		manager.fptController = fpt;
		player.AddComponent<CheckItems>();
		player.AddComponent<CharacterFootStep>().footSteps = new[] { new AudioClip { name = "Step" } };
		// There are two mouse-look scripts: this one on the body keeps its default axes, while the
		// one on the camera is set to MouseY.
		manager.fptMouseLookX = player.AddComponent<FPTMouseLook>();

		BoxCollider hitted = Build.Obj("PlayerHitted", player).AddComponent<BoxCollider>();
		hitted.tag = "PlayerHitted";
		hitted.isTrigger = true;
		// This box is slightly taller than the 2.6 m controller: 2.8 high about y 1.3, so it spans
		// y -0.1 to 2.7. A monster's ray start, fixed at 2.3 high, lies within that height.
		hitted.center = new Vector3(0f, 1.3f, 0f);
		hitted.size = new Vector3(1.2f, 2.8f, 1.2f);
		// Magnet pulls items in; on Ignore Raycast, so no ray stops at it.
		SphereCollider magnet = Build.Obj("Magnet", player).AddComponent<SphereCollider>();
		magnet.tag = "Magnet";
		magnet.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		magnet.isTrigger = true;
		magnet.radius = 4f;
		Build.Obj("Fps_Body", player).AddComponent<MeshRenderer>();
		// Four materials and four jump clips, as many as the four skins that Lobby and Character
		// build.
		fpt.characterMats = new Material[4];
		fpt.jumpSound = new AudioClip[4];
		for (int i = 0; i < 4; i++)
		{
			fpt.characterMats[i] = new Material { name = "Skin" + i };
			fpt.jumpSound[i] = new AudioClip { name = "Jump" + i };
		}

		GameObject cam = Build.Obj("FPSCamera", new Vector3(0f, 1.6f, 0f), player);
		cam.tag = "MainCamera";
		fpt.playerCam = cam.AddComponent<Camera>();
		cam.AddComponent<Recoil>();
		manager.fptMouseLookY = cam.AddComponent<FPTMouseLook>();
		manager.fptMouseLookY.axes = FPTMouseLook.RotationAxes.MouseY;
		fpt.weaponCam = Build.Obj("WeaponCamera", cam).AddComponent<Camera>();
		fpt.handsAnim = Build.Obj("Hands", cam).AddComponent<Animator>();
		manager.playerAnim = fpt.handsAnim;
		Build.Obj("BulletPoint", cam).transform.localPosition = new Vector3(0f, 0f, 1f);

		GameObject gunPosition = Build.Obj("GunPosition", cam);
		gunPosition.transform.localPosition = new Vector3(0.3f, -0.3f, 0.8f);
		GunHandler handler = gunPosition.AddComponent<GunHandler>();
		// One kind for each primary weapon, 11 in all, as many as the Weapon scene's first slot
		// and Lobby's SelectedGun children. Kinds 2 and 3 zoom, so W1_4, W1_6 and W1_8 are the
		// zooming ones.
		int[] mainTypes = { 0, 0, 1, 0, 3, 0, 2, 1, 3, 0, 0 };
		handler.mainWeapons = new GameObject[mainTypes.Length];
		for (int i = 0; i < mainTypes.Length; i++)
			handler.mainWeapons[i] = Weapon("W1_" + i, WEAPON_TYPE.PRIMARY_WEAPON, mainTypes[i], 120);
		// Seven secondaries with 60 in reserve: W2_2 and W2_6 are kind 1 and the rest kind 0. None
		// of them zoom, since zoom needs the primary slot.
		handler.secondaryWeapons = new GameObject[7];
		for (int i = 0; i < 7; i++)
			handler.secondaryWeapons[i] = Weapon("W2_" + i, WEAPON_TYPE.SECONDARY_WEAPON, i == 2 || i == 6 ? 1 : 0, 60);
		handler.meleeWeapons = new GameObject[6];
		for (int i = 0; i < 6; i++)
			handler.meleeWeapons[i] = Weapon("W3_" + i, WEAPON_TYPE.MELEE_WEAPON, 0, 0);
		fpt.gunHandler = handler;
		// The controller and the GameManager hold the same GunHandler.
		manager.gunHandler = handler;

		fpt.grenadePrefab = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject grenade = Build.Prefab("Grenade" + i);
			grenade.AddComponent<Rigidbody>().isKinematic = true;
			grenade.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
			grenade.AddComponent<MeshRenderer>();
			grenade.AddComponent<AudioSource>();
			grenade.AddComponent<ObjectExplode>().explodeEffect = Build.Obj("Explosion", grenade, false);
			fpt.grenadePrefab[i] = grenade;
		}
		// The rocket and the laser share the Projectile shape, so gravity does not pull them down.
		// Their speeds, 30 and 40, are kept on the controller, not on the bullets.
		fpt.bazookaBullet = Projectile("Rocket").GetComponent<Rigidbody>();
		fpt.bazookaBullet.gameObject.AddComponent<BazookaBullet>().explosion = Build.Obj("Explosion", fpt.bazookaBullet.gameObject, false);
		fpt.bazookaSpeed = 30f;
		fpt.laserBullet = Projectile("Laser").GetComponent<Rigidbody>();
		fpt.laserBullet.gameObject.AddComponent<LaserBullet>().explosion = Build.Obj("Explosion", fpt.laserBullet.gameObject, false);
		fpt.laserSpeed = 40f;
	}

	/// <summary>A weapon prefab of a slot: its kind, the reserve it holds, its light, particles, sound and animator.</summary>
	static GameObject Weapon(string name, WEAPON_TYPE slot, int kind, int reserve)
	{
		GameObject weapon = Build.Prefab(name);
		Gun gun = weapon.AddComponent<Gun>();
		gun.wType = slot;
		// Both type fields take the same kind whatever the slot. Only a primary of kind 2 or more
		// zooms: kind 3 as a primary zooms, but a secondary of any kind does not.
		gun.mainWeaponType = kind;
		gun.secondWeaponType = kind;
		gun.zoom = slot == WEAPON_TYPE.PRIMARY_WEAPON && kind >= 2;
		gun.allBulletCount = reserve;
		gun.gunAudio = weapon.AddComponent<AudioSource>();
		gun.gunAnimator = weapon.AddComponent<Animator>();
		gun.gunParticles = Build.Obj("Particles", weapon).AddComponent<ParticleSystem>();
		Build.Obj("Light", weapon).AddComponent<Light>().enabled = false;
		return weapon;
	}

	static GameObject Projectile(string name)
	{
		GameObject projectile = Build.Prefab(name);
		projectile.AddComponent<Rigidbody>().useGravity = false;
		projectile.AddComponent<SphereCollider>().radius = 0.1f;
		return projectile;
	}

	/// <summary>Items monsters drop: the materials m0 to m20 (Block), health and ammo, with their chances.</summary>
	static DropBlockInfo[] Drops()
	{
		DropBlockInfo[] drops = new DropBlockInfo[23];
		// Entries 0 to 20 are the materials m0 to m20, with chance 30 for m0 to m5 and 10 for the
		// rest. Entry 21 is health (25) and entry 22 is ammo (30), 23 entries in all.
		for (int i = 0; i <= 20; i++)
			drops[i] = new DropBlockInfo { chance = i < 6 ? 30 : 10, itemObject = Item("m" + i, "Block") };
		drops[21] = new DropBlockInfo { chance = 25, itemObject = Item("Health", "Health") };
		drops[22] = new DropBlockInfo { chance = 30, itemObject = Item("Bullet", "Bullet") };
		return drops;
	}

	static GameObject Item(string name, string tag)
	{
		// Each item is a 0.5 m trigger box tagged as the caller asks; Drops uses Block, Health and
		// Bullet.
		GameObject item = Build.Prefab(name);
		item.tag = tag;
		BoxCollider box = item.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(0.5f, 0.5f, 0.5f);
		item.AddComponent<Item>();
		item.AddComponent<Billboard>();
		return item;
	}

	/// <summary>A monster prefab: body and head colliders on its parts, its health bar, the points its rays and
	/// bullets start from. A scale of 2 makes a boss twice the size.</summary>
	static GameObject Monster(string name, MonsterTYPE type, int health, int damage, int gold, float speed, float scale, DropBlockInfo[] drops)
	{
		GameObject root = Build.Prefab(name);
		root.AddComponent<NavMeshAgent>();
		root.AddComponent<AudioSource>();
		Monster monster = root.AddComponent<Monster>();
		monster.monsterType = type;
		monster.startingHealth = health;
		monster.attackDamage = damage;
		monster.gold = gold;
		monster.speed = speed;
		monster.checkRange = 30f;
		monster.firstAttackDelay = 0.5f;
		monster.timeBetweenAttacks = 1.5f;
		monster.itemList.AddRange(drops);
		// Each monster prefab builds its own HitEffect prefab, so Game makes 15 of them for its 12
		// zombies and 3 bosses.
		monster.hitFix = Build.Prefab("HitEffect");
		Build.Obj("Model", root).AddComponent<Animator>();
		// Body and head stack by scale. At scale 1 the body spans y 0 to 1.8 and the head 1.8 to
		// 2.4; at scale 2 they span 0 to 3.6 and 3.6 to 4.8. The health canvas at 2.6 × scale sits
		// just above the head.
		Part(root, "Body", "Enemy", new Vector3(0f, 0.9f * scale, 0f), new Vector3(scale, 1.8f * scale, scale));
		Part(root, "Head", "EnemyHead", new Vector3(0f, 2.1f * scale, 0f), new Vector3(0.6f, 0.6f, 0.6f) * scale);
		GameObject canvas = Build.Obj("EnemyCanvas", new Vector3(0f, 2.6f * scale, 0f), root);
		canvas.AddComponent<CameraFacingBillboard>();
		GameObject healthBG = Build.Obj("HealthBG", canvas);
		healthBG.AddComponent<UnityEngine.UI.Image>();
		Build.Obj("Health", healthBG).AddComponent<UnityEngine.UI.Image>();
		// The ray start does not scale in height and stays 2.3 at any size, but it moves forward
		// with scale: z 0.8 at scale 1 and 1.1 at scale 2, with the bullet start 0.2 further on.
		// 0.5 + 0.3 × scale stays ahead of the body's front face at 0.5 × scale while scale is
		// below 2.5.
		monster.rayPosition = Build.Obj("RayPosition", new Vector3(0f, 2.3f, 0.5f + 0.3f * scale), root);
		monster.bulletPosition = Build.Obj("BulletPosition", new Vector3(0f, 2.3f, 0.7f + 0.3f * scale), root).transform;
		Build.Obj("RangerPosition", root);
		return root;
	}

	static void Part(GameObject root, string name, string tag, Vector3 center, Vector3 size)
	{
		GameObject part = Build.Obj(name, root);
		part.tag = tag;
		BoxCollider box = part.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
		// The Rigidbody is kinematic, so physics does not push the part and it follows the monster
		// root.
		part.AddComponent<Rigidbody>().isKinematic = true;
		part.AddComponent<MonsterHitBox>();
	}
}
