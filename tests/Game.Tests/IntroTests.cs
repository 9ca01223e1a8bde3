using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class IntroTests
{
	/// <summary>A returning player: the tutorial is marked as played ("ft").</summary>
	static TestGame Returning()
	{
		var t = new TestGame();
		File.WriteAllText(t.Prefs, "ft\t1\n");
		return t.Boot(3);
	}

	[Fact]
	public void TheIntroLoadsSceneOneAndTheMainLevelComesASecondLater()
	{
		using (var t = Returning())
		{
			// 1 s before loading, 1 s after scene 1 is ready, 1 s before the main level is created.
			Assert.InRange(Time.realtimeSinceStartup, 3f, 3.3f);
		}
	}

	[Fact]
	public void TheIntroFadesToBlackAndItsJellyColliderTakesTheMeshPoints()
	{
		// Scene 0 alone, as the host's player loads it, 1.9 s in: scene 1 comes at about 2 s.
		EngineHost.Reset();
		Scenes.Register();
		EngineHost.LoadScene(0);
		for (int i = 0; i < 114; i++) EngineHost.Step(1f / 60f);

		FadeScreenColor fader = EngineHost.SceneObjects.Single(g => g.name == "Fader").GetComponent<FadeScreenColor>();
		Color shown = (Color)typeof(FadeScreenColor).GetField("initColor", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fader);
		Assert.InRange(shown.r, -0.02f, 0.02f);

		GameObject jelly = EngineHost.SceneObjects.Single(g => g.name == "Jelly(Clone)" && g.activeSelf);
		Vector3[] mesh = jelly.GetComponent<MeshFilter>().mesh.vertices;
		Assert.Equal(new Vector2[] { mesh[3], mesh[1], mesh[2], mesh[0] }, jelly.GetComponent<PolygonCollider2D>().points);
	}

	[Fact]
	public void FourTouchesOnceAndEachSpaceSPressGive500CoinsAndUnlockCharacters3To26()
	{
		using (var t = Returning())
		{
			Assert.False(t.Game.slideChars.getItemInfo(3).unlock);
			t.Run("touches 3");
			Assert.Equal(0, t.Game.currencyManager.getCoins());
			t.Run("touches 4");
			Assert.Equal(500, t.Game.currencyManager.getCoins());
			Assert.All(Enumerable.Range(3, 24), i => Assert.True(t.Game.slideChars.getItemInfo(i).unlock));
			Assert.False(t.Game.slideChars.getItemInfo(1).unlock);
			Assert.False(t.Game.slideChars.getItemInfo(27).unlock);
			t.Run("touches 5");
			Assert.Equal(500, t.Game.currencyManager.getCoins());
			// S released between two key commands: Space+S is a new press.
			t.Run("key s", "key space s");
			Assert.Equal(1000, t.Game.currencyManager.getCoins());
		}
	}

	[Fact]
	public void TheSpaceKeyWritesAScreenshotNamedByTheTime()
	{
		using (var t = Returning())
		{
			t.Run("key space");
			string shot = Path.Combine(Directory.GetCurrentDirectory(), "shot_" + Time.time + ".png");
			try
			{
				Assert.True(File.Exists(shot), shot);
				Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(shot).Take(4));
			}
			finally { File.Delete(shot); }
		}
	}
}
