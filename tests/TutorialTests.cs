/*
 * Runs scripted input through the game's scenes to check the tutorial flow. Both tests start with
 * the same steps, which go from the start screen into the tutorial scene. One test plays through
 * the stages, checking labels, gate animation, weapon type, ammo text and the gem reward. The
 * other quits from the pause panel.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	/// <summary>
	/// The final wait lets the scene change finish before the tests read
	/// Application.loadedLevelName.
	/// </summary>
	static readonly string[] ToTutorial = { "send TapToStart OnClick", "send Lobby togameplay", "send Mapselect togame", "wait 4" };

	[Fact]
	public void ANewPlayerPlaysTheTutorialThroughToTwentyGemsThenStartsAStage()
	{
		Start(ToTutorial);
		Assert.Equal("Tutorial", Application.loadedLevelName);
		// The drags sum to zero (-9, +18, -9), so the view swings both ways and ends where it
		// began.
		Play("send TouchControl LookDrag -9,0", "wait 0.1", "send TouchControl LookDrag 18,0", "wait 0.1", "send TouchControl LookDrag -9,0");
		Assert.True(Active("second1Label") && !Active("firstLabel"));

		Play("send TouchControl MovePad 0,1", "wait 1", "send TouchControl MovePadUp");
		Assert.True(Active("second2Label"));
		Play("send TouchControl MovePad 0,1", "wait 1.3", "send TouchControl MovePadUp");
		Assert.True(Active("thirdLabel"));
		Assert.Equal("Open", GameObject.Find("Gate1").GetComponent<Animation>().lastPlayed);

		Play("send TouchControl MovePad 0,1", "wait 2.6", "send TouchControl MovePadUp", "wait 1");
		Assert.Equal(WEAPON_TYPE.MELEE_WEAPON, GameManager.Instance.gunHandler.wType);
		Assert.True(Active("third2Label"));
		Play("send GameManager SecondWeapon", "wait 0.6", "send GameManager FirstWeapon", "wait 0.6",
			"send TutorialPlayer Shoot", "wait 0.3", "send TutorialPlayer Reload", "wait 1.6");
		Assert.Equal("20/119", Text("bulletLabel"));
		Assert.True(Active("third3Label"));

		Play("send TutorialPlayer ThrowGrenade", "wait 4");
		Assert.True(Active("fourthLabel"));
		// Six shots, each followed by a 0.3 second wait.
		for (int i = 0; i < 6; i++) Play("send TutorialPlayer Shoot", "wait 0.3");
		Assert.True(Active("autoTargetLabel") && !Active("fourthLabel"));

		Play("send GameManager AutoFire", "wait 5");
		Assert.True(Active("getGemLabel"));
		Play("wait 3");
		Assert.Equal("Lobby", Application.loadedLevelName);
		Assert.Equal("20", Text("Label_Gem"));
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));

		Play("send Lobby togameplay", "send Mapselect togame");
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void LeavingTheTutorialFromItsPausePanelMarksItDone()
	{
		Start(ToTutorial);
		Play("key Escape");
		Assert.True(Active("TutorialPanel"));
		Play("send GameManager ExitTutorial");
		Assert.Equal("Lobby", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		// Quitting early marks the tutorial done but awards no gems, unlike the 20 granted by
		// finishing it.
		Assert.Equal(0, Data.GEM);
	}
}
