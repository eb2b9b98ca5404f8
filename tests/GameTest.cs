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

	protected static string Text(string name) { return EngineHost.FindAny(name).GetComponent<UILabel>().text; }
	protected static string SpriteName(string name) { return EngineHost.FindAny(name).GetComponent<UISprite>().spriteName; }
	protected static bool Active(string name) { return EngineHost.FindAny(name).activeInHierarchy; }
}
