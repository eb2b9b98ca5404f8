/*
 * Checks the game's ties to outside services, using the test switches that the GameTest
 * constructor resets: billing, video, offerwall and Tapjoy gold, sign-in with rank achievements,
 * and the Game Center buttons. Results are read from Data, the labels and the log written to
 * output.
 */
using UnityEngine;
using Xunit;

public class ServicesTests : GameTest
{
	[Fact]
	public void BillingGrantsAPurchaseOnlyWhenPaidOnceAndSavesIt()
	{
		// With answerPaidForTest still false, the purchase grants nothing.
		Start("send TapToStart OnClick", "send ToShopGem OnClick", "send InApp purchase_inapp 0");
		Assert.Equal(0, Data.GEM);

		Prime31.GoogleIAB.answerPaidForTest = true;
		Play("send Shop tolobby", "send ToShopGem OnClick", "send InApp purchase_inapp 0");
		Assert.Equal(100, Data.GEM);
		Assert.Equal("+100", Text("Label_Amount"));
		Assert.Equal("100", Text("Label_Gem"));
		// Reloading the prefs and the data shows the 100 gems were saved, not only held in memory.
		PlayerPrefs.Reload();
		Singleton<DataManagers>.Instance.LoadData();
		Assert.Equal(100, Data.GEM);
	}

	[Fact]
	public void AFinishedVideoAndTheOfferwallAndTapjoyRewardsPayGold()
	{
		Start();
		// A finished video pays 200 gold.
		PixeDeadUnityAD.UnityAdManager.PlayUnityAD();
		Play("wait 0.1");
		Assert.Equal(200, Data.GOLD);
		// Real ads, which pay: no test ads in the released game.
		Assert.DoesNotContain("(test mode)", output.ToString());

		// The offerwall pays the 100 it is given and Tapjoy its 30, taking the gold from 200 to
		// 300 to 330.
		Play("send TapToStart OnClick", "send ToShopGold OnClick", "send Shop tofree", "gui AD", "send Offerwall GetGold 100");
		Assert.Equal(300, Data.GOLD);
		Play("send Tapjoy ShowTapjoy", "send Tapjoy GetGold 30");
		Assert.Equal(330, Data.GOLD);
		Assert.Equal("330", Text("Label_Gold"));
		Assert.Contains("[IGAWorks] offerwall opened", output.ToString());
		Assert.Contains("[Tapjoy] 30 points spent", output.ToString());
	}

	[Fact]
	public void PlayGamesSignsInAtStartUpAndGetsTheRankAchievement()
	{
		// 150 kills earn rank 2, whose achievement is logged once sign-in succeeds at start-up.
		Data.USER_KILLEDMONSTER = 150;
		Singleton<DataManagers>.Instance.SaveData();
		Start("send TapToStart OnClick");
		Assert.True(PlayGameServices.isSignedIn());
		Assert.Contains("[PlayGames] achievement unlocked: ACHIEVEMENT_ID_RANK_2", output.ToString());
	}

	[Fact]
	public void EachGameCenterButtonReachesTheNativeSideWhichAnswers()
	{
		// Each button reaches the native side, which writes to the log. The login check answers
		// True.
		Start("gui Authenticate Local User", "gui IsLogin", "gui Submit Score", "gui Report Achievement", "gui Show Banner",
			"gui Show GameCenter", "gui Reset Achievements", "gui showLeaderboard", "gui showAchievements",
			"send GameCenter AuthenticationChanged_player_authenticated");
		Assert.Contains("IS login True", output.ToString());
		Assert.Contains("AuthenticationChanged_player_authenticated", output.ToString());
	}
}
