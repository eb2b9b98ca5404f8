// The example host: loads a scene (default Main, the first) and plays the typed commands of standard input,
// one a line, until its end or Application.Quit.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Player player = new Player(Console.Out);
		player.Start(args.Length > 0 ? args[0] : "Main");
		string line;
		while (!EngineHost.Quitting && (line = Console.ReadLine()) != null)
			player.Run(line);
		EngineHost.Shutdown();
	}
}
