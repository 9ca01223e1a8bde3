// The start: plays the Unity player. Boots the game on a PlayerPrefs file (--prefs FILE, default
// player.prefs in the working folder) and a Random seed (--seed N), then reads typed commands.
// The game's own log (Debug.Log) goes to standard error.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		string prefs = "player.prefs";
		int seed = Environment.TickCount;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--seed" && i + 1 < args.Length && int.TryParse(args[i + 1], out seed)) i++;
			else
			{
				Console.WriteLine("usage: dotnet run --project host [-- --prefs FILE] [--seed N]");
				return 2;
			}
		}
		var player = new Player(prefs, seed);
		Console.WriteLine("ready (commands: tap X Y, press NAME, drag X1 Y1 X2 Y2, key K..., touches N, wait SECONDS, pause, resume, show, quit)");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string output = player.Run(line);
			if (output.Length > 0) Console.WriteLine(output);
			if (output == "bye") return 0;
		}
		player.Run("quit");
		return 0;
	}
}
