/*
 * Plays whole runs with a scripted tapper and checks what the game-over screen stores, submits and
 * offers. Play reads the shape line of the show output and taps whenever the white box's y is
 * within 0.3 of the cut line at 0.5, until its tap budget is spent. After that it waits the run
 * out. Prefs lines given to Returning preload the record under "r" and the count of games toward
 * the free gift.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GameOverTests
{
	/// <summary>Plays a run: taps while a shape crosses the cut line until `taps` taps, then misses the rest.</summary>
	static void Play(TestGame t, int taps)
	{
		t.Run("press play");
		// Capped at 3000 steps, so a run that never leaves Running cannot hang the test.
		for (int i = 0; i < 3000 && t.Game.GameState == GameManager.State.Running; i++)
		{
			// Group 1 captures the y coordinate; the first \S+ skips past the x.
			Match m = Regex.Match(t.Show("shape "), @"whitebox at \(\S+, (\S+)\)");
			// Parsed with the invariant culture to match the dot decimals of the show output. For
			// example, y 0.55 is 0.05 from the line and gets a tap, while 0.85 is 0.35 away and
			// does not.
			if (taps > 0 && m.Success && System.Math.Abs(float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) - 0.5f) < 0.3f)
			{
				t.Run("tap 360 300");
				taps--;
			}
			// Steps of 0.03 s while taps remain, so a crossing shape is not stepped over; once
			// only misses are left, the steps grow to 0.5 s.
			t.Run(taps > 0 ? "wait 0.03" : "wait 0.5");
		}
		t.Run("wait 3");
	}

	[Fact]
	public void ARecordIsStoredAndSubmittedAndALowerScoreKeepsItWithoutTheLabel()
	{
		using (var t = TestGame.Returning(3))
		{
			Play(t, 2);
			int score = t.Game.scoreManager.getScore();
			AudioSource sound = GameObject.FindGameObjectWithTag("gameOverFx").GetComponent<AudioSource>();
			Assert.True(score > 0);
			// With no record before, the stored record equals this run's score.
			Assert.Equal(score, PlayerPrefs.GetInt("r"));
			Assert.Equal(GameManager.State.Menu, t.Game.GameState);
			Assert.Contains("newRecord_label \"new record!\", record_text \"" + score + "\"", t.Show("texts:"));
			// The game-over sound plays at pitch 1.3 on a new record, and the second run checks
			// that it is back at 1 without one.
			Assert.Equal(1.3f, sound.pitch);
			Assert.Contains("score " + score + " submitted", SA_StatusBar.text);
			// The home button sits 0.2 to the right of WorldStartScreen.x, compared to two decimal
			// places.
			Assert.Equal(t.Game.WorldStartScreen.x + 0.2f, t.Game.statsManager.homeBtn.transform.position.x, 2);

			GooglePlayManager play = SA.Common.Pattern.Singleton<GooglePlayManager>.Instance;
			int shown = play.leaderboardsUIShown;
			t.Run("press HomeBtn", "wait 3", "press LeaderboardBtn");
			Assert.Equal("screens: UI_MainMenu, UI_Currency", t.Show("screens:"));
			Assert.Equal(shown + 1, play.leaderboardsUIShown);

			// A run with no taps scores 0, below the record, so the record is kept and the
			// new-record label is not shown.
			Play(t, 0);
			Assert.Equal(score, PlayerPrefs.GetInt("r"));
			Assert.DoesNotContain("newRecord_label", t.Show("texts:"));
			Assert.Contains("record_text \"" + score + "\"", t.Show("texts:"));
			Assert.Equal(1f, sound.pitch);
			Assert.Contains("score 0 submitted", SA_StatusBar.text);
		}
	}

	[Fact]
	public void LogBannersTellTheCoinsLeftOrReadyAndThatTheFreeGiftIsClose()
	{
		using (var t = TestGame.Returning(3, "_gamesToGift\t2", "r\t50"))
		{
			Play(t, 0);
			Assert.Equal("log banner: 180 coins left", t.Run("show").Split('\n').Single(l => l.StartsWith("log banner")));

			t.Run("press HomeBtn", "wait 3");
			t.Game.currencyManager.addCoinsToInventory(200);
			Play(t, 0);
			// After 200 more coins the banner says ready instead of a count, and two games on from
			// the preloaded 2, it also reports the free gift as close.
			Assert.Equal(new[] { "log banner: ready", "log banner: free gift close" }, t.Run("show").Split('\n').Where(l => l.StartsWith("log banner")));
		}
	}

	[Fact]
	public void EveryFifthGameTheFreeGiftShowsFirstAndItsButtonGivesTheCoins()
	{
		using (var t = TestGame.Returning(3, "_gamesToGift\t4"))
		{
			Play(t, 0);
			Assert.Equal("screens: UI_Score, UI_Currency, UI_StatsMenu, UI_FreeGiftScreen", t.Show("screens:"));

			t.Run("press FreeGiftBtn");
			Assert.Equal(50, t.Game.currencyManager.getCoins());
			Assert.True(GameObject.FindGameObjectWithTag("giftFx").GetComponent<AudioSource>().isPlaying);
			Assert.True(t.Game.particleManager.papers.activeSelf);
			Assert.Equal("screens: UI_Score, UI_Currency, UI_StatsMenu", t.Show("screens:"));
			// Taking the gift resets the game counter to 0.
			Assert.Equal(0, PlayerPrefs.GetInt("_gamesToGift"));
		}
	}
}
