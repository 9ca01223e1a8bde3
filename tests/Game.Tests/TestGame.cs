// Drives the game as a player does: boots the host's Player on a fresh PlayerPrefs file and runs
// typed commands. Tests share the engine's static state, so they run one at a time.
using System;
using System.IO;
using System.Linq;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class TestGame : IDisposable
{
	/// <summary>A PlayerPrefs file of this test's own, empty until the game saves.</summary>
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "slicing-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	public Player Player { get; private set; }

	/// <summary>The main level's GameManager of the last boot.</summary>
	public GameManager Game { get { return Player.Game; } }

	/// <summary>Starts the game on the prefs file; it returns with the main level up.</summary>
	public TestGame Boot(int seed = 1)
	{
		Player = new Player(Prefs, seed);
		return this;
	}

	/// <summary>A returning player (the tutorial marked played: "ft"), with more prefs lines if given, booted at the main menu.</summary>
	public static TestGame Returning(int seed, params string[] prefs)
	{
		var t = new TestGame();
		File.WriteAllLines(t.Prefs, new[] { "ft\t1" }.Concat(prefs));
		t.Boot(seed).Run("wait 3");
		return t;
	}

	/// <summary>Runs the commands in order and returns their output, one line per printed line.</summary>
	public string Run(params string[] commands)
	{
		return string.Join("\n", commands.Select(c => Player.Run(c)).Where(o => o.Length > 0));
	}

	/// <summary>The line of `show` that starts with the prefix ("screens:", "banner:", ...), or "".</summary>
	public string Show(string prefix)
	{
		return Run("show").Split('\n').FirstOrDefault(l => l.StartsWith(prefix)) ?? "";
	}

	public void Dispose()
	{
		File.Delete(Prefs);
	}
}
