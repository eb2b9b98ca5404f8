/*
 * Checks the save data itself: the defaults of a new save, the weapon stats read for what is
 * equipped, and a round trip through SaveData, a PlayerPrefs reload and LoadData.
 */
using UnityEngine;
using Xunit;

public class SavedGameTests : GameTest
{
	[Fact]
	public void WeaponStatsAreReadForTheEquippedWeaponAndItsLevel()
	{
		Data.Weapon_Inven[0] = 1;
		Data.W1_Lv[1] = 2;
		// A minimal scene with only a GameManager and the stats component, so the stats are read
		// from Data without a stage.
		EngineHost.AddScene("Stats", () => { Build.Make<GameManager>("GameManager"); Build.Make<Data_Get_Ingame>("WeaponData"); Build.FillPlaceholders(); });
		Start();
		EngineHost.LoadScene("Stats");

		Data_Get_Ingame stats = GameObject.Find("WeaponData").GetComponent<Data_Get_Ingame>();
		// The fifth value is the first divided by the second, 47 / 0.28. Level 2 of first-slot
		// weapon 1 gives these values.
		Assert.Equal(new[] { 47f, 0.28f, 31f, 0f, 47f / 0.28f, 3f }, stats.Weapon1_GetData);
		Assert.Equal(new[] { 32f, 0.8f, 9f, 0f, 40f, 1f }, stats.Weapon2_GetData);
		// A second-slot weapon index of 9 gives six zeros.
		Assert.Equal(new float[6], DataBaseScript.instance.DataGet_W2(9, 0));
	}

	[Fact]
	public void ANewSaveOwnsTheFirstOfEachAndOpensTheFirstAndEndlessStages()
	{
		Assert.Equal(new[] { true, false, false, false }, Data.Char_Have);
		Assert.True(Data.W1_Have[0] && Data.W2_Have[0] && Data.W3_Have[0] && Data.W4_Have[0]);
		Assert.False(Data.W1_Have[1]);
		Assert.Equal(new[] { 1, 0, 0, 0, 0, 1, 0, 0 }, Data.StageClear);
		Assert.Equal(0, Data.GOLD);
	}

	[Fact]
	public void ASavedChangeIsReadBackByANewStart()
	{
		Data.GOLD = 1234;
		Data.MAT_Have[20] = 3;
		Singleton<DataManagers>.Instance.SaveData();
		// Cleared in memory, so only reading the saved data back can restore 1234.
		Data.GOLD = 0;

		PlayerPrefs.Reload();
		Singleton<DataManagers>.Instance.LoadData();

		Assert.Equal(1234, Data.GOLD);
		Assert.Equal(3, Data.MAT_Have[20]);
	}
}
