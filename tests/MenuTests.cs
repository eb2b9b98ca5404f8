/*
 * Walks the front-end scenes (start-up, lobby, shop, character, weapon, mine, map select and
 * loading) by sending UI messages and keys. Each test checks what a screen shows and what it
 * writes to the save and to PlayerPrefs. Save data is set on Data and written with Save before
 * Start, so the scenes load it as a saved game. Some tests change Data after the start and then
 * resend a lobby message, so the lobby re-reads it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Writes Data out through the data manager, so a scene started afterwards reads the changed
	/// values.
	/// </summary>
	static void Save() { Singleton<DataManagers>.Instance.SaveData(); }

	[Fact]
	public void StartUpGoesOnToTheLobbyKeepingDataAndMusic()
	{
		Start("send TapToStart OnClick");

		Assert.Equal("Lobby", Application.loadedLevelName);
		Play("send Lobby toweapon");
		// Objects created at start-up are still there after two scene changes.
		Assert.True(DataBaseScript.instance);
		Assert.True(GameObject.Find("BGM") && bgm.instance);
		Assert.Contains("[PlayGames] signed in", output.ToString());
	}

	[Fact]
	public void LobbyShowsTheSavedRecordSkinAndWeapon()
	{
		Data.USER_KILLEDMONSTER = 250;
		// 3725 seconds is 1 hour, 2 minutes and 5 seconds, which is shown as 01:02:05 below.
		Data.USER_PLAYTIME = 3725;
		Data.GOLD = 70;
		Data.Weapon_Inven[0] = 3;
		Save();
		PlayerPrefs.SetInt("Skin", 2);

		// The slider at 0.75 is stored as sensitivity 15. BgmBtnOff mutes the persistent music.
		// tocomu opens a link, and the link is written to the output.
		Start("send TapToStart OnClick", "slide SensitivitySlider 0.75", "send Lobby BgmBtnOff", "send Lobby tocomu");

		Assert.Equal("250", Text("Label_KilledMonster"));
		Assert.Equal("01:02:05", Text("Label_PlayTime"));
		// 250 kills give rank 3. The rank appears both as the sprite and as an achievement in the
		// log.
		Assert.Equal("3", SpriteName("Sprite_Rank"));
		Assert.Equal("70", Text("Label_Gold"));
		Assert.Contains("ACHIEVEMENT_ID_RANK_3", output.ToString());
		Assert.True(Active("Skin2") && !Active("Skin0"));
		Assert.True(Active("W1_3") && !Active("W1_0"));
		Assert.Equal(15f, PlayerPrefs.GetFloat("SENSITIVITY"));
		Assert.True(bgm.instance.audio.mute);
		Assert.Contains("[OpenURL] https://community.pixeldead.example", output.ToString());

		// SetLanguage 1 moves the selection mark to the KR button.
		Play("send Lobby SetLanguage 1");
		Assert.True(Active("KR_Selected") && !Active("EN_Selected"));
	}

	[Fact]
	public void LobbyPromptsForReviewPastFiftyKillsAndForExitOnBack()
	{
		// No review prompt appears at exactly 50 kills, while 51 brings it, so the threshold is
		// more than fifty.
		Data.USER_KILLEDMONSTER = 50;
		Save();
		Start("send TapToStart OnClick");
		Assert.False(Active("UI_REVIEW"));
		Play("key Escape");
		Assert.True(Active("UI_EXIT"));

		Data.USER_KILLEDMONSTER = 51;
		// Sending SetLanguage again refreshes the lobby, which now sees 51 kills and shows the
		// prompt.
		Play("send Lobby SetLanguage 0");
		Assert.True(Active("UI_REVIEW"));
		// tox_review closes the prompt, and it stays closed through the next refresh.
		Play("send Lobby tox_review", "send Lobby SetLanguage 0");
		Assert.False(Active("UI_REVIEW"));
	}

	[Fact]
	public void TheStarterPackSendsALaterLobbyVisitToTheShopOnce()
	{
		Start("send TapToStart OnClick");
		// The first start sets TutorialMode to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("TutorialMode"));

		// With the starter-kit flag set, the next lobby refresh moves to the shop with the
		// starter-kit panel open. Escape there goes back to the lobby.
		PlayerPrefs.SetInt("INAPP_STARTERKIT1", 1);
		Play("send Lobby SetLanguage 0");
		Assert.Equal("Shop", Application.loadedLevelName);
		Assert.True(Active("UI_STARTERKIT"));

		Play("key Escape");
		Assert.Equal("Lobby", Application.loadedLevelName);
	}

	[Fact]
	public void ShopTradesGemsForGoldOnTheTabItWasOpenedOn()
	{
		Data.GEM = 600;
		Save();
		// ToShopFree opens the shop on its free tab, and the tab buttons then switch panels and
		// the selected-tab marks.
		Start("send TapToStart OnClick", "send ToShopFree OnClick");
		Assert.True(Active("UI_FREE") && !Active("UI_MINE"));
		Play("send Shop tocancelstarterkit", "send Shop togem");
		Assert.True(Active("UI_GEM") && Active("SelectedTab1") && !Active("SelectedTab0"));

		// GetGold 1 turns 500 gems into 5000 gold, taking the gems from 600 to 100.
		Play("send Shop GetGold 1");
		Assert.Equal(5000, Data.GOLD);
		Assert.Equal(100, Data.GEM);
		Assert.Equal("+5000", Text("Label_Amount"));
		Assert.Equal("5000", Text("Label_Gold"));

		// With the event on, GetGold 0 gives 2500 gold, taking the total from 5000 to 7500.
		GameObject.Find("Shop").GetComponent<Shop_Script>().eventOn = true;
		Play("send Shop GetGold 0");
		Assert.Equal(7500, Data.GOLD);

		// This GetGold 0 finds no gems left, so it pays nothing, and no gold-up popup is left
		// after two seconds.
		Play("send Shop GetGold 0", "wait 2");
		Assert.Equal(7500, Data.GOLD);
		Assert.Equal(0, Data.GEM);
		Assert.False(GameObject.Find("UI_GOLDUP(Clone)"));

		// Going through the lobby to the mine tab does not bring the starter-kit panel back.
		Play("send Shop tolobby", "send ToShopMine OnClick");
		Assert.True(Active("UI_MINE") && !Active("UI_STARTERKIT"));
	}

	[Fact]
	public void CharacterSkinsAreBoughtWithGoldAndSelected()
	{
		Data.GOLD = 4000;
		Save();
		// Skin 2 costs more than the 4000 gold, so tobuy leaves it unowned and the gold untouched.
		// Skin 1 then costs 3000, leaving 1000.
		Start("send TapToStart OnClick", "send Lobby tochar", "send Character SelectCharacter 2", "send Character tobuy");
		Assert.False(Data.Char_Have[2]);
		Assert.Equal(4000, Data.GOLD);

		Play("send Character SelectCharacter 1", "send Character tobuy", "wait 0.5");
		Assert.True(Data.Char_Have[1]);
		Assert.Equal(1000, Data.GOLD);
		Assert.False(Active("Lock1"));
		Assert.True(Active("BTN_SELECT"));

		// toselect stores the skin in PlayerPrefs, and the lobby then shows that skin.
		Play("send Character toselect", "wait 0.5");
		Assert.Equal(1, PlayerPrefs.GetInt("Skin"));
		Assert.True(Active("Selected1") && !Active("Selected0"));
		Play("send Character tolobby");
		Assert.True(Active("Skin1") && !Active("Skin0"));
	}

	[Fact]
	public void WeaponScreenMarksOwnedAndEquippedWeaponsAndCountsMaterials()
	{
		// Second-slot weapon 4 is owned and equipped, and the first slot keeps weapon 0.
		Data.W2_Have[4] = true;
		Data.Weapon_Inven[1] = 4;
		Data.MAT_Have[5] = 7;
		Save();
		Start("send TapToStart OnClick", "send Lobby toweapon");

		Assert.False(Active("Lock2_4"));
		Assert.True(Active("Lock2_5"));
		Assert.True(Active("Equipped2_4") && !Active("Equipped2_0"));
		Assert.True(Active("Equipped1_0"));
		Assert.Equal("7", Text("MaterialCount5"));
	}

	[Fact]
	public void MineShowsNoGemPanelWhileNoMineRuns()
	{
		// With no mine running, the gem panel stays hidden and its count reads 0.
		Start("send TapToStart OnClick", "send Lobby tomine");
		Assert.False(Active("UI_GETGEM"));
		Assert.Equal("0", Text("LABEL_GETGEM"));
	}

	[Fact]
	public void MapSelectChoosesAnOpenStageAndStartsIt()
	{
		// Stage 2 is open and cleared on easy, and stage 3 stays locked. Selecting stage 3 still
		// shows its name.
		Data.StageClear[2] = 1;
		Data.easy[2] = true;
		Save();
		Start("send TapToStart OnClick", "send Lobby togameplay", "send Mapselect SelectMap 3");
		Assert.Equal("Downtown", Text("Label_Stage"));
		Assert.True(Active("StageLock3") && !Active("StageLock2") && Active("ClearEasy2"));

		// The two videos together leave 300 gold and set DOUBLEGOLDBYAD for a later clear.
		Play("send Mapselect SelectMap 2", "send Mapselect SetDifficulty 1", "wait 2", "send FreeGoldAD ViewViedeo", "send DoubleGoldAD ViewViedeo", "wait 0.1");
		Assert.Equal("Desert", Text("Label_Stage"));
		Assert.Equal("Normal", Text("Label_Difficulty"));
		Assert.Equal(300, Data.GOLD);
		Assert.Equal(1, PlayerPrefs.GetInt("DOUBLEGOLDBYAD"));
		Assert.True(Active("DoubleGoldMark"));

		// togame saves the chosen stage and difficulty to PlayerPrefs as the scene changes.
		Play("send Mapselect togame");
		Assert.Equal(2, PlayerPrefs.GetInt("S_STAGE"));
		Assert.Equal(1, PlayerPrefs.GetInt("Difficulty"));
		Assert.Equal("Tutorial", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingShowsATipInTheSavedLanguageThenGoesToMapSelect()
	{
		// With language 1, the tip is taken from the KR list and drawn with Font1.
		PlayerPrefs.SetInt("Language", 1);
		Start("send TapToStart OnClick");
		// The loading scene is entered directly, not through a menu.
		EngineHost.LoadScene("Loading_tomapselect");
		Play("wait 0.1");
		Tip_Script tip = GameObject.Find("Loading").GetComponent<Tip_Script>();
		Assert.Contains(Text("Label_Tip"), tip.Tip_KR);
		Assert.Equal("Font1", GameObject.Find("Label_Tip").GetComponent<UILabel>().trueTypeFont.name);

		Play("send TapToContinue OnClick");
		Assert.Equal("Mapselect", Application.loadedLevelName);
	}
}
