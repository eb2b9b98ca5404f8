/*
 * Plays stage 0 and stage 5 to test combat: a full easy run, each weapon kind, weapon switching,
 * monster attacks, hit damage, reloading, grenades, pickups and spawn levels. Most tests place a
 * monster with MonsterAhead and act through Player and GameManager messages. They then compare
 * health or ammo with exact numbers.
 */
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
	[Fact]
	public void AnEasyStageIsPlayedToTheBossAndCleared()
	{
		// With AutoFire on, the run reaches ten kills and the boss alert shows. Within 40 more
		// seconds the stage clears, which opens stage 1 and records easy for stage 0.
		StartStage(0, 0, "send GameManager AutoFire");
		while (Manager.killCount < 10) Play("wait 1");
		Play("wait 0.1");
		Assert.True(Active("BossAlert"));
		Assert.True(Manager.bossModeOn);

		Play("wait 40");
		Assert.Equal(GAME_STATE.MISSIONCLEAR, Manager.state);
		Assert.Equal(1, Data.StageClear[1]);
		Assert.True(Data.easy[0]);
		Assert.True(Active("ResultPanel"));
		Assert.True(Manager.goldCount > 300);
		Assert.Contains("[PlayGames] score", output.ToString());
	}

	[Theory]
	[InlineData(0, 2)] // shotgun
	[InlineData(0, 6)] // bazooka
	[InlineData(0, 4)] // sniper
	[InlineData(0, 10)] // minigun
	[InlineData(1, 0)] // machine gun
	[InlineData(1, 2)] // laser
	[InlineData(2, 0)] // melee
	public void EachWeaponKindHitsAMonsterAhead(int slot, int weapon)
	{
		// The slot's weapon is set before the stage loads it, and monster 11 at 5 units is the
		// target for every kind.
		Data.Weapon_Inven[slot] = weapon;
		StartStage(0, 0);
		Monster monster = MonsterAhead(11, 5f);
		Play("send GameManager " + new[] { "FirstWeapon", "SecondWeapon", "ThirdWeapon" }[slot], "wait 1", "send Player Shoot", "wait 1");
		Assert.True(monster.currentHealth < monster.startingHealth);
	}

	[Fact]
	public void ASwitchShowsTheZoomAndReloadButtonsOfTheWeaponInHand()
	{
		// With the sniper in slot 0, slot 1 in hand shows no zoom button, while slot 0 shows zoom
		// and reload.
		Data.Weapon_Inven[0] = 4; // sniper
		StartStage(0, 0, "send GameManager SecondWeapon", "wait 1");
		Assert.False(Active("zoomButton"));
		Play("send GameManager FirstWeapon", "wait 1");
		Assert.True(Active("zoomButton") && Active("realodBtn"));
		// A melee weapon has nothing to reload.
		Play("send GameManager ThirdWeapon", "wait 1");
		Assert.False(Active("realodBtn"));
	}

	[Fact]
	public void EachMonsterSetsItsOwnFiringPositionAndADeadOneStrikesNoBlow()
	{
		StartStage(0, 0);
		GameObject rangedPrefab = GameObject.Find("MonsterSpawner").GetComponent<MonsterSpawner>().monsterList[2];
		Monster melee = MonsterAhead(0, 2.5f);
		Monster ranged = ((GameObject)Object.Instantiate(rangedPrefab, new Vector3(0f, 0f, 25f), Quaternion.identity)).GetComponent<Monster>();
		Play("wait 0.1");
		// The ranged monster's firing point is active, and the melee monster's is not.
		Assert.True(ranged.transform.FindChild("RangerPosition").gameObject.activeSelf);
		Assert.False(melee.transform.FindChild("RangerPosition").gameObject.activeSelf);

		ranged.TakeGrenadeDamage(10000);
		while (melee.monsterState != MonsterSTATE.ATTACK) Play("wait 0.05");
		// Killed while it waits for its first blow.
		melee.TakeGrenadeDamage(10000);
		Play("wait 2");
		// The player keeps the full 100 health.
		Assert.Equal(100f, GameObject.Find("Player").GetComponent<PlayerHealth>().currentHealth);
	}

	[Fact]
	public void ShotsHitTheBodyAndDoubleOnTheHeadWithTheSkinBonus()
	{
		StartStage(0, 0);
		Monster monster = MonsterAhead(3, 6f);
		Play("wait 0.1", "send Player Shoot", "wait 0.3");
		// A body shot takes 25.
		Assert.Equal(monster.startingHealth - 25, monster.currentHealth);

		// Looking up a little puts the next shot on the head, which takes double, 50. Skin 2
		// raises that to 60.
		Play("send TouchControl LookDrag 0,0.5", "wait 0.1", "send Player Shoot", "wait 0.3");
		Assert.Equal(monster.startingHealth - 25 - 50, monster.currentHealth);

		PlayerPrefs.SetInt("Skin", 2);
		Play("send Player Shoot", "wait 0.3");
		Assert.Equal(monster.startingHealth - 25 - 50 - 60, monster.currentHealth);
	}

	[Fact]
	public void ReloadFillsTheClipFromTheReserve()
	{
		StartStage(0, 0);
		Gun gun = Fpt.currentGun;
		gun.bulletCount = 12;
		gun.allBulletCount = 50;
		// A 20-round clip is topped up: 12 plus 8 from the 50 leaves 42 in reserve. An empty clip
		// with 15 in reserve takes all 15.
		Play("send Player Reload", "wait 1.6");
		Assert.Equal(20, gun.bulletCount);
		Assert.Equal(42, gun.allBulletCount);

		gun.bulletCount = 0;
		gun.allBulletCount = 15;
		Play("send Player Reload", "wait 1.6");
		Assert.Equal(15, gun.bulletCount);
		Assert.Equal(0, gun.allBulletCount);
		Assert.Equal("15/0", Text("bulletLabel"));
	}

	[Fact]
	public void AGrenadeHurtsLessFartherFromItsCentre()
	{
		StartStage(0, 0);
		Monster monster = MonsterAhead(11, 6f);
		// The grenade is set 3 units ahead at height 0.9, halfway to the monster at 6.
		Object.Instantiate(Fpt.grenadePrefab[0], new Vector3(0f, 0.9f, 3f), Quaternion.identity);
		Manager.throwGrenade = true;
		Play("wait 2.5");
		// The body's nearest point is 2.5 away: half of 200; the head's about 2.85 away: 86.
		Assert.Equal(monster.startingHealth - 100 - 86, monster.currentHealth);
	}

	[Fact]
	public void PickupsHealReloadAndCollectMaterials()
	{
		StartStage(0, 0);
		MonsterAhead(0, 20f);
		DropBlockInfo[] drops = GameObject.Find("Zombie0(Clone)").GetComponent<Monster>().itemList.ToArray();
		PlayerHealth health = GameObject.Find("Player").GetComponent<PlayerHealth>();
		health.currentHealth = 50f;
		Vector3 feet = GameObject.Find("Player").transform.position;

		// Drop entries 21 and 22 take health from 50 to 60 and the reserve to 140. The m3 block 3
		// units aside is picked up, removed and listed in blocks.
		Object.Instantiate(drops[21].itemObject, feet, Quaternion.identity);
		Object.Instantiate(drops[22].itemObject, feet, Quaternion.identity);
		GameObject block = (GameObject)Object.Instantiate(drops[3].itemObject, feet + new Vector3(3f, 0f, 0f), Quaternion.identity);
		block.name = "m3";
		Play("wait 1");

		Assert.Equal(60f, health.currentHealth);
		Assert.Equal(140, Fpt.currentGun.allBulletCount);
		Assert.Equal(new[] { "m3" }, Manager.blocks);
		Assert.False(GameObject.Find("m3"));
	}

	[Fact]
	public void MonstersSpawnByKillLevel()
	{
		StartStage(5, 0);
		MonsterSpawner spawner = GameObject.Find("MonsterSpawner").GetComponent<MonsterSpawner>();
		// 35 kills give spawn level 3 and 95 give level 9, which fits kills divided by ten and
		// rounded down.
		Manager.killCount = 35;
		Play("wait 0.1");
		Assert.Equal(3, spawner.spawnLevel);
		Manager.killCount = 95;
		Play("wait 0.1");
		Assert.Equal(9, spawner.spawnLevel);
	}
}
