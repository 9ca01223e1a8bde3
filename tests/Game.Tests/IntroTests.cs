using System.IO;
using System.Linq;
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
	public void FourTouchesGive500CoinsAndUnlockCharacters3To26Once()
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
