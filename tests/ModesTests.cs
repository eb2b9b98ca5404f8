/*
 * Checks the game modes that StartStage's stage and difficulty choose: difficulty 3 and stage 5
 * here. It also covers pause, quit, restart, the result screen, the videos, ammo, and the objects
 * that follow the player. Tests push the run forward by setting GameManager counters and flags,
 * let play run, then read the state, the labels and the saved data. Spawned looks up monsters the
 * game itself created, by their clone names.
 */
using UnityEngine;
using Xunit;

public class ModesTests : GameTest
{
	/// <summary>
	/// Finds a monster the game spawned by its clone name. Only one monster with that name is
	/// expected.
	/// </summary>
	static Monster Spawned(string name) { return GameObject.Find(name).GetComponent<Monster>(); }

	[Fact]
	public void ExtremeCallsABossEveryTwentyKillsWithTheLevelRising()
	{
		StartStage(0, 3);
		// Twenty kills call a boss and raise the boss level to 2.
		Manager.killCount = 20;
		Play("wait 0.2");
		Assert.True(Active("BossAlert") && Active("Kill20Zombies"));
		Assert.Equal(2, Manager.bossLevelForExtremeMode);
		Monster boss = Spawned("Boss2(Clone)");
		// The boss gains 600 health per level, which is 1200 at level 2.
		Assert.Equal(boss.startingHealth + 2 * 600, boss.currentHealth);
		Monster monster = MonsterAhead(0, 10f);
		Play("wait 0.1");
		// A plain monster here gets eight times its base 100 plus 200 per level: 800 + 400 = 1200.
		Assert.Equal(100 * 8 + 2 * 200, monster.currentHealth);

		// Killing the boss ends boss mode without clearing the stage, and the kill-twenty
		// objective gives way to kill-boss.
		boss.TakeGrenadeDamage(boss.currentHealth);
		Play("wait 3.5");
		Assert.False(Manager.bossModeOn);
		Assert.True(Active("KillBoss"));
		Assert.False(Active("Kill20Zombies"));
		Assert.NotEqual(GAME_STATE.MISSIONCLEAR, Manager.state);
	}

	[Fact]
	public void EndlessRaisesTheLevelAndTheMonstersHealthEveryTwentyKills()
	{
		StartStage(5, 0);
		// In this mode, 20 kills raise the level to 2 without boss mode. A monster's 100 then
		// gains 100 per level, giving 300.
		Manager.killCount = 20;
		Play("wait 0.1");
		Assert.Equal(2, Manager.bossLevelForExtremeMode);
		Monster monster = MonsterAhead(0, 10f);
		Play("wait 0.1");
		Assert.Equal(100 + 2 * 100, monster.currentHealth);

		monster.TakeGrenadeDamage(1000);
		// Forty kills raise the level to 3, still without boss mode.
		Manager.killCount = 40;
		Play("wait 0.1");
		Assert.Equal(3, Manager.bossLevelForExtremeMode);
		Assert.False(Manager.bossModeOn);
	}

	[Fact]
	public void PauseSetsSoundShadowAndSensitivityThenResumes()
	{
		// Escape during play pauses the game and sets the time scale to 0.
		StartStage(0, 0, "key Escape");
		Assert.Equal(GAME_STATE.PAUSE, Manager.state);
		Assert.True(Active("PausePanel"));
		Assert.Equal(0f, Time.timeScale);

		// The toggles are stored: effect off as GameEFFECT 1, and the slider at 0.75 as
		// sensitivity 15.
		Play("send GameManager BGMOff", "send GameManager EffectOff", "send GameManager ShadowOn", "slide SensitivitySlider 0.75");
		Assert.True(GameObject.Find("BGM").GetComponent<AudioSource>().mute);
		Assert.Equal(1, PlayerPrefs.GetInt("GameEFFECT"));
		Assert.True(Active("shadowLight") && Active("shadowOnButton"));
		Assert.Equal(15f, PlayerPrefs.GetFloat("SENSITIVITY"));

		Play("key Escape");
		Assert.Equal(GAME_STATE.PLAY, Manager.state);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void QuitCreditsTheRunAndRestartReloadsTheStage()
	{
		StartStage(0, 0);
		Manager.killCount = 5;
		Manager.goldCount = 120;
		Manager.blocks.Add("m3");
		// Restart first credits the run (the kills, the gold, the block and 4 whole seconds of
		// play time), then reloads Game with the kill count at zero.
		Play("key Escape", "send GameManager Restart");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(0, Manager.killCount);
		Assert.Equal(5, Data.USER_KILLEDMONSTER);
		Assert.Equal(120, Data.GOLD);
		Assert.Equal(1, Data.MAT_Have[3]);
		Assert.Equal(4, Data.USER_PLAYTIME);

		Play("wait 5");
		Manager.killCount = 2;
		Manager.goldCount = 30;
		Manager.blocks.Add("m3");
		// Quit adds the second run to the first: 5 + 2 kills, 120 + 30 gold and a second m3. Play
		// time ends between 8 and 10 seconds.
		Play("key Escape", "send GameManager Quit");
		Assert.Equal("Loading_tomapselect", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(7, Data.USER_KILLEDMONSTER);
		Assert.Equal(150, Data.GOLD);
		Assert.Equal(2, Data.MAT_Have[3]);
		Assert.InRange(Data.USER_PLAYTIME, 8, 10);
	}

	[Fact]
	public void RestartFromTheResultCreditsAPickedUpBlockOnce()
	{
		StartStage(0, 0);
		Manager.blocks.Add("m3");
		// A 100-point blow ends the run. Restarting from the result must not credit m3 a second
		// time, so MAT_Have[3] stays at 1.
		GameObject.Find("Player").GetComponent<PlayerHealth>().TakeDamage(100);
		Play("wait 4.5", "send GameManager Restart");
		Assert.Equal("Game", Application.loadedLevelName);
		Assert.Equal(1, Data.MAT_Have[3]);
	}

	[Fact]
	public void DeathOpensTheResultWhereAVideoDoublesSmallGold()
	{
		StartStage(0, 0);
		Manager.killCount = 3;
		Manager.goldCount = 40;
		// Two m1 blocks make MAT_Have[1] 2, and the result shows that count on m2Label.
		Manager.blocks.AddRange(new[] { "m1", "m1" });
		GameObject.Find("Player").GetComponent<PlayerHealth>().TakeDamage(100);
		Play("wait 4.5");
		Assert.Equal(GAME_STATE.OVER, Manager.state);
		Assert.True(Active("ResultPanel") && Active("ADButton") && Active("bloodImage"));
		Assert.False(Active("doubleGoldSprite"));
		Assert.False(Active("rewardGoldLabel"));
		Assert.Equal("3", Text("monsterCountLabel"));
		Assert.Equal("2", Text("m2Label"));
		Assert.Equal(2, Data.MAT_Have[1]);

		// The video doubles the run's 40 gold to 80, which is paid on GameOverQuit.
		Play("send GameManager ShowAD", "wait 0.1");
		Assert.Equal("80", Text("goldCountLabel"));
		Assert.True(Active("doubleGoldSprite"));
		Play("send GameManager GameOverQuit");
		Assert.Equal(80, Data.GOLD);
		Assert.Equal(3, Data.USER_KILLEDMONSTER);
	}

	[Fact]
	public void ABossKilledAfterTheDeathClearsNothing()
	{
		StartStage(0, 0);
		// The alert flag brings Boss0. Killing it after the player's death leaves the stage
		// unrecorded on easy.
		Manager.bossAlertFlag = true;
		Play("wait 0.1");
		GameObject.Find("Player").GetComponent<PlayerHealth>().TakeDamage(100);
		Play("wait 0.1");
		Spawned("Boss0(Clone)").TakeGrenadeDamage(100000);
		Play("wait 4.5");
		Assert.Equal(GAME_STATE.OVER, Manager.state);
		Assert.False(Data.easy[0]);
	}

	[Fact]
	public void TheMapSelectVideoDoublesTheNextClearedStagesGoldAndLeavingPaysTheReward()
	{
		// The map-select flag doubles 400 to 800 on the clear, is reset to 0, and no ad button is
		// offered. Quitting then pays 800 plus 1000.
		PlayerPrefs.SetInt("DOUBLEGOLDBYAD", 1);
		StartStage(0, 0);
		Manager.goldCount = 400;
		Manager.ClearMission();
		Play("wait 4.5");
		Assert.Equal(800, Manager.goldCount);
		Assert.Equal(0, PlayerPrefs.GetInt("DOUBLEGOLDBYAD"));
		Assert.True(Active("rewardGoldLabel") && !Active("ADButton"));
		Play("send GameManager GameOverQuit");
		Assert.Equal(800 + 1000, Data.GOLD);
	}

	[Fact]
	public void AnAmmoVideoRefillsAnEmptyGunOnceARun()
	{
		StartStage(0, 0);
		Gun gun = Fpt.currentGun;
		// An empty gun with no reserve shows the ammo-video button. The video refills the reserve
		// to three clips with time running, and a second empty gun gets no button.
		gun.bulletCount = 0;
		gun.allBulletCount = 0;
		Play("wait 0.1");
		Assert.True(Active("adBulletButton"));
		Play("send GameManager ShowADByBulletButton", "wait 0.1");
		Assert.Equal(gun.clipCount * 3, gun.allBulletCount);
		Assert.Equal(1f, Time.timeScale);

		gun.allBulletCount = 0;
		Play("wait 0.1");
		Assert.False(Active("adBulletButton"));
	}

	[Fact]
	public void WorldPiecesFollowThePlayerAndTheCamera()
	{
		// Two seconds of forward movement take the player past z 5, and the radar camera matches
		// the player's z at height 40.
		StartStage(0, 0, "send TouchControl MovePad 0,1", "wait 2", "send TouchControl MovePadUp");
		Transform player = GameObject.Find("Player").transform;
		Transform radar = GameObject.Find("RadarCamera").transform;
		Assert.True(player.position.z > 5f);
		Assert.Equal(player.position.z, radar.position.z);
		Assert.Equal(40f, radar.position.y);
		Assert.Equal("Step", player.GetComponent<AudioSource>().lastPlayed.name);

		// A sideways drag turns the view. After 20 seconds, a spawned zombie's health canvas has a
		// yaw of 0, checked to one decimal place.
		Play("send TouchControl LookDrag 9,0", "wait 20");
		Assert.True(GameObject.Find("Zombie0(Clone)"));
		Transform canvas = GameObject.Find("Zombie0(Clone)").transform.FindChild("EnemyCanvas");
		Assert.Equal(0f, canvas.eulerAngles.y, 1);
	}
}
