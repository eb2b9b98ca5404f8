// What every test starts from: a fresh player with an empty save and the example's scene table, and the
// typed commands of the example to play with.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();
	readonly Player player;

	protected GameTest()
	{
		EngineHost.Reset();
		UnityEngine.Random.seed = 7;
		PlayerPrefs.DeleteAll();
		Singleton<DataManagers>.Instance.LoadData();
		PlayGameServices.signedIn = false;
		Prime31.GoogleIAB.answerPaidForTest = false;
		UnityEngine.Advertisements.Advertisement.resultForTest = null;
		Console.SetOut(output);
		Scenes.Register();
		player = new Player(output);
	}

	protected static GameData Data { get { return Singleton<DataManagers>.Instance.gameData; } }

	/// <summary>Starts the game at Main and plays the commands.</summary>
	protected void Start(params string[] commands)
	{
		player.Start("Main");
		Play(commands);
	}

	protected void Play(params string[] commands)
	{
		foreach (string command in commands) player.Run(command);
		Assert.True(EngineHost.Errors.Count == 0, string.Join("\n", EngineHost.Errors));
	}

	/// <summary>From Main through map select into the saved stage and difficulty, past the four-second intro.</summary>
	protected void StartStage(int stage, int difficulty, params string[] commands)
	{
		PlayerPrefs.SetInt("Tutorial", 1);
		PlayerPrefs.SetInt("S_STAGE", stage);
		PlayerPrefs.SetInt("Difficulty", difficulty);
		Data.StageClear[stage] = 1;
		Singleton<DataManagers>.Instance.SaveData();
		Start("send TapToStart OnClick", "send Lobby togameplay", "send Mapselect togame", "wait 4.2");
		Play(commands);
	}

	protected static GameManager Manager { get { return GameManager.Instance; } }
	protected static FPTController Fpt { get { return GameObject.Find("Player").GetComponent<FPTController>(); } }

	/// <summary>A monster of the stage's list standing in front of the player, the spawner stopped.</summary>
	protected static Monster MonsterAhead(int index, float distance)
	{
		MonsterSpawner spawner = GameObject.Find("MonsterSpawner").GetComponent<MonsterSpawner>();
		spawner.gameObject.SetActive(false);
		GameObject monster = (GameObject)UnityEngine.Object.Instantiate(spawner.monsterList[index], new Vector3(0f, 0f, distance), Quaternion.identity);
		return monster.GetComponent<Monster>();
	}

	protected static string Text(string name) { return EngineHost.FindAny(name).GetComponent<UILabel>().text; }
	protected static string SpriteName(string name) { return EngineHost.FindAny(name).GetComponent<UISprite>().spriteName; }
	protected static bool Active(string name) { return EngineHost.FindAny(name).activeInHierarchy; }
}
