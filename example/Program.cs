// Starts the game in a terminal: dotnet run --project example [-- SCENE] [--prefs FILE]
// then reads a player's commands, one a line (see Host.cs and the README).
using System;

static class Program
{
	static void Main(string[] args)
	{
		string scene = "MenuBegin", prefs = "player.prefs";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else scene = args[i];
		}
		Host host = new Host(prefs, scene);
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null)
			host.Run(line);
	}
}
