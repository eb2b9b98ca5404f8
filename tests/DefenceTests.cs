/*
 * Plays stage 6, where the player guards a beacon beside two NPCs until a countdown runs out. The
 * tests check the NPCs' fighting, that the game ends only once, how monsters pick new targets,
 * boss spawns and the mission text in each language. Each test enters the stage through
 * StartStage, then drives it by hand: it sets counts and health on components found by name,
 * places a monster with MonsterAhead and lets play run through Play, which also fails on any
 * engine error.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DefenceTests : GameTest
{
	/// <summary>
	/// Finds an NPC by its object's name. After an NPC dies, GameObject.Find gives nothing for it,
	/// so this only works while that NPC is alive.
	/// </summary>
	static NPC Npc(string name) { return GameObject.Find(name).GetComponent<NPC>(); }

	/// <summary>
	/// Counts the distinct monsters within 100 units of the origin whose type is neither NONE nor
	/// RANGE, which this file takes as bosses. Distinct keeps a monster with several colliders from
	/// being counted more than once.
	/// </summary>
	static int Bosses()
	{
		return Physics.OverlapSphere(Vector3.zero, 100f).Select(c => c.GetComponentInParent<Monster>())
			.Where(m => m != null && m.monsterType != MonsterTYPE.NONE && m.monsterType != MonsterTYPE.RANGE).Distinct().Count();
	}

	[Fact]
	public void TheNPCsFightAndSurvivingTheCountdownClearsTheStage()
	{
		StartStage(6, 0);
		// StartsWith leaves the last digit of the seconds free, because the four-second intro has
		// already run the clock.
		Assert.StartsWith("7:5", Text("scoreLabel"));
		NPCGun gun = GameObject.Find("NPC1").GetComponentInChildren<NPCGun>();
		// One round in the clip, nothing in reserve and two spare clips. After its one shot, NPC1
		// must take a spare clip, which the asserts below see as clips dropping from 2 to 1.
		gun.bulletCount = 1;
		gun.allBulletCount = 0;
		gun.clips = 2;
		MonsterAhead(0, 10f);
		Play("wait 3");
		// The player never fired: the NPCs' shots killed it, NPC1's from a spare clip once its own was empty.
		Assert.Equal(1, Manager.killCount);
		Assert.Equal(1, gun.clips);
		Assert.True(gun.bulletCount > 0 && gun.bulletCount < gun.clipCount);

		// A picked-up m3 block, which must be credited exactly once in MAT_Have[3] however the run
		// ends.
		Manager.blocks.Add("m3");
		// The gold expected after quitting: the saved gold, plus the run's gold, plus 5000 for the
		// clear.
		int gold = Data.GOLD + Manager.goldCount + 5000;
		Assert.False(Active("MiniGunUI"));
		// A one-second timer with 1.2 seconds of play lets the countdown run out, and that clears
		// the stage.
		Manager.StartTimer(1f);
		Play("wait 1.2");
		Assert.Equal(GAME_STATE.MISSIONCLEAR, Manager.state);
		Assert.Equal("0:00", Text("scoreLabel"));
		// Blows still landing before the result opens end nothing a second time.
		GameObject.Find("Beacon").GetComponent<BeaconManager>().TakeDamage(1000);
		GameObject.Find("Player").GetComponent<PlayerHealth>().TakeDamage(100);
		Play("wait 4");
		Assert.Equal(GAME_STATE.MISSIONCLEAR, Manager.state);
		Assert.True(Active("ResultPanel") && Active("MiniGunUI"));
		Assert.True(Data.easy[6]);
		Assert.Equal(1, Data.MAT_Have[3]);

		// Quitting from the result pays the gold, which is checked against the sum taken before
		// the clear.
		Play("send GameManager GameOverQuit");
		Assert.Equal(gold, Data.GOLD);
	}

	[Fact]
	public void TheBeaconsFallEndsTheGameOnce()
	{
		StartStage(6, 0);
		Manager.blocks.Add("m3");
		BeaconManager beacon = GameObject.Find("Beacon").GetComponent<BeaconManager>();
		// The beacon starts at 1000, as the -10 below shows. 990 and then 10 bring it to 0, and
		// the second 10 takes it to -10. The label keeps the overshoot, yet the game ends only
		// once.
		beacon.TakeDamage(990);
		// Two monsters' blows land in the same frame.
		beacon.TakeDamage(10);
		beacon.TakeDamage(10);
		Assert.Equal(GAME_STATE.OVER, Manager.state);
		Assert.Equal("-10", Text("BeaconHealth"));
		Assert.True(Active("BoomEffect"));

		// Unlike a clear, the lost game opens the result with the minigun UI hidden, and the block
		// is still credited only once.
		Play("wait 4.5");
		Assert.True(Manager.gameOverFlag && Active("ResultPanel") && !Active("MiniGunUI"));
		Assert.Equal(1, Data.MAT_Have[3]);
	}

	[Fact]
	public void AnNPCsDeathTurnsItsAttackersToTheOtherNPCThenTheBeacon()
	{
		StartStage(6, 0);
		// The monster's first draw, 72, is even: it goes for the NPCs.
		Random.seed = 0;
		Monster monster = MonsterAhead(0, 10f);
		Play("wait 0.1");
		// Health this high keeps the monster alive through the waits, so its target can be
		// followed.
		monster.currentHealth = 100000;
		Assert.Equal("NPC1", monster.target.name);

		// With ten health left, NPC1 falls to the monster within six seconds.
		Npc("NPC1").health = 10;
		Play("wait 6");
		Assert.False(GameObject.Find("NPC1"));
		Assert.Equal("NPC2", monster.target.name);

		Npc("NPC2").health = 10;
		Play("wait 6");
		Assert.False(GameObject.Find("NPC2"));
		Assert.Equal("Beacon", monster.target.name);
		Play("wait 6");
		Assert.True(int.Parse(Text("BeaconHealth")) < 1000);
	}

	[Fact]
	public void OneDefenceBossComesAtEachTwentiethSpawn()
	{
		StartStage(6, 0);
		GameObject.Find("MonsterSpawner").GetComponent<MonsterSpawner>().TimeSpawn = 0.5f;
		// Starting from 18, a half-second spawn interval over 1.2 seconds adds three spawns (19,
		// 20 and 21), and the twentieth brings exactly one boss.
		Manager.defenceModeBossCount = 18;
		Play("wait 1.2");
		Assert.Equal(21, Manager.defenceModeBossCount);
		Assert.Equal(1, Bosses());

		// From 38 the count passes 40, and a second boss joins the first one, which is still
		// alive.
		Manager.defenceModeBossCount = 38;
		Play("wait 1.6");
		Assert.Equal(2, Bosses());
	}

	[Theory]
	[InlineData(0, "Protect Beacon during 8 minutes And Survive!")]
	[InlineData(1, "정화기를 8분동안 보호하고 살아남으시오!")]
	[InlineData(2, "8分の間、浄化器を守って生き残ろう!")]
	[InlineData(3, "防守净化器8分钟, 要生存到最后时刻!")]
	[InlineData(4, "ปกป้อง Beacon ในช่วง 8 นาทีและ อยู่รอด!")]
	public void TheMissionLabelIsInTheSavedLanguage(int language, string mission)
	{
		// The language is set before StartStage so the stage reads it when it loads. Values 0 to 4
		// select the five texts above.
		PlayerPrefs.SetInt("Language", language);
		StartStage(6, 0);
		Assert.Equal(mission, Text("missionLabel"));
	}
}
