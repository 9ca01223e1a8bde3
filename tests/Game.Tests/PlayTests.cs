/*
 * Plays runs at fixed seeds and checks scoring, the ways a run ends, pause, and the power-up
 * boxes. Cut is the shared driver: it waits for a launched shape with a box collider, moves it to
 * a chosen height and speed, and taps. That lets each test choose which line the shape is on and
 * whether the cut is perfect or a power cut. Played sums play counts over sound objects by tag or
 * name, and CameraMoved detects a shake from the main camera's position. Each seed fixes the
 * shapes a test waits for, such as a black box after four cuts at seed 5.
 */
using System.Linq;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>A run: cuts, combos, misses, black box, pause and the power-ups.</summary>
public class PlayTests
{
	/// <summary>A returning player ("ft": the tutorial was played) presses play and waits.</summary>
	static TestGame Play(int seed, string wait = "wait 2.9")
	{
		var t = TestGame.Returning(seed);
		t.Run("press play", wait);
		return t;
	}

	/// <summary>The launched shape with the tag (fragments have no box collider), or null.</summary>
	static GameObject Shape(string tag) =>
		GameObject.FindGameObjectsWithTag(tag).FirstOrDefault(g => g.GetComponent<BoxCollider2D>() != null);

	/// <summary>Waits for a shape with the tag, holds it at y moving at vy (the lines: 0.5, Line1 2,
	/// Line2 -1) and taps on the left. The shape, or null when none came.</summary>
	internal static GameObject Cut(TestGame t, float y, float vy, string tag = "whitebox")
	{
		// Six hundred waits of 0.02 s give a shape up to 12 s to appear before null is returned.
		for (int i = 0; i < 600; i++)
		{
			GameObject g = Shape(tag);
			// A cut shape is parked at y -5, as a later assertion shows, so the -4 bound keeps an
			// already cut shape from being taken again.
			if (g != null && g.transform.position.y > -4f)
			{
				// Placing the shape at x 0 puts it under the tap. A y of 0.5 moving down gives a
				// perfect cut, while y 0.8 moving up at 2 gives a power cut.
				g.transform.position = new Vector3(0, y, 0);
				g.GetComponent<Rigidbody2D>().velocity = new Vector2(0, vy);
				t.Run("tap 100 600");
				return g;
			}
			t.Run("wait 0.02");
		}
		return null;
	}

	static void Cuts(TestGame t, int n)
	{
		while (n-- > 0) Assert.NotNull(Cut(t, 0.8f, -1f));
	}

	/// <summary>Plays of the sounds with that tag or name (SoundManager renames its pools).</summary>
	static int Played(string sound) =>
		EngineHost.SceneObjects.Where(g => g.tag == sound || g.name == sound).Sum(g => g.GetComponent<AudioSource>().playCount);

	/// <summary>
	/// Any position other than (0, 0, -10) counts as a shake.
	/// </summary>
	static bool CameraMoved() => Camera.main.transform.position != new Vector3(0, 0, -10);

	[Fact]
	public void CutsScoreOneAndEveryTenthPaysACoin()
	{
		using (TestGame t = Play(3, "wait 0.2"))
		{
			// The countdown banners change every 0.8 s, the first one read 0.2 s after play.
			foreach (string b in new[] { ". . . / 3", ". . / 2", ". / 1", "GO / !" })
			{
				Assert.Equal("banner: " + b, t.Show("banner:"));
				t.Run("wait 0.8");
			}
			Assert.Equal(GameManager.State.Running, t.Game.GameState);
			Assert.Equal("screens: UI_Score, UI_Currency, Line", t.Show("screens:"));
			// Launched from the bottom on the right, away from the last tap (none yet: x 0).
			Assert.Contains("whitebox at (1.40, 2.55) velocity (-0.0, 7.5)", t.Show("shape "));

			Cuts(t, 1);
			Assert.Equal(1, t.Game.scoreManager.getScore());
			Assert.Equal(1, Played("slicingFx"));
			Assert.Equal("pieces: 2", t.Show("pieces:"));
			// Once cut, the shape stays parked at y -5.00.
			Assert.Contains("whitebox at (1.41, -5.00)", t.Show("shape "));
			// Coins stay at 0 through the ninth cut, and the tenth pays the first coin.
			for (int n = 2; n <= 10; n++)
			{
				Assert.Equal(0, t.Game.currencyManager.getCoins());
				Cuts(t, 1);
			}
			Assert.Equal(1, t.Game.currencyManager.getCoins());
			Assert.Contains("ScoreText \"10\", UI_Currency \"1\"", t.Show("texts:"));
		}
	}

	[Fact]
	public void PerfectCutsScoreTheirStreakAndAPowerCutItsStreakPlusTwo()
	{
		using (TestGame t = Play(3))
		{
			// The first perfect cut scores 6, and 0.35 s later the score reads 7, with time slowed
			// to 0.2.
			Assert.NotNull(Cut(t, 0.5f, -1f));
			Assert.Equal("banner: perfect cut! / +6", t.Show("banner:"));
			Assert.Equal(6, t.Game.scoreManager.getScore());
			t.Run("wait 0.35");
			Assert.Equal(7, t.Game.scoreManager.getScore());
			Assert.Equal(0.2f, Time.timeScale);
			Assert.True(t.Game.visualEffects.inverterMesh.activeSelf);
			Assert.True(int.Parse(t.Show("pieces:").Substring(8)) > 2);

			// Each further perfect cut in the streak adds 6 more than the last: +12, then +18.
			Assert.NotNull(Cut(t, 0.5f, -1f));
			Assert.Equal("banner: perfect cut! / +12", t.Show("banner:"));
			Assert.NotNull(Cut(t, 0.5f, -1f));
			Assert.Equal("banner: perfect cut! / +18", t.Show("banner:"));
			// The pieces explode after 0.3 s of game time, which runs at 0.2 while slowed.
			t.Run("wait 1.5");
			Assert.Equal(5, t.Game.currencyManager.getCoins());
			Assert.Equal(39, t.Game.scoreManager.getScore());

			// After the three perfect cuts, moving up at 2 near y 0.8 gives a power cut banner of
			// +3, and the score goes from 39 to 43.
			Assert.NotNull(Cut(t, 0.8f, 2f));
			Assert.Equal("banner: power cut / +3", t.Show("banner:"));
			Assert.Equal(43, t.Game.scoreManager.getScore());
			Assert.True(CameraMoved());
			Assert.Contains(GUI.draws, d => d.Value.width == 1);
		}
	}

	[Fact]
	public void AShapeFallingUncutEndsTheGame()
	{
		using (TestGame t = Play(3))
		{
			GameObject shape = Shape("whitebox");
			while (Played("noCutFx") == 0) t.Run("wait 0.02");
			Assert.True(shape.transform.position.y < -1.5f);
			t.Run("wait 0.05");
			// The shake has started within 0.05 s of the miss.
			Assert.True(CameraMoved());

			t.Run("wait 1.5");
			Assert.Equal(GameManager.State.Menu, t.Game.GameState);
			Assert.Equal("screens: UI_Score, UI_Currency, UI_StatsMenu", t.Show("screens:"));
		}
	}

	[Fact]
	public void CuttingABlackBoxEndsTheGame()
	{
		using (TestGame t = Play(5))
		{
			Cuts(t, 4);
			Assert.NotNull(Cut(t, 0.8f, -1f, "blackbox"));
			Assert.Equal(1, Played("deadFx"));
			// A GUI draw as wide as the screen comes with the black box, and a screenshot is taken
			// for the share screen.
			Assert.Contains(GUI.draws, d => d.Value.width == Screen.width);
			Assert.True(t.Game.hasScreenShot);
			t.Run("wait 0.4");
			Assert.Equal(0.2f, Time.timeScale);

			t.Run("wait 2");
			Assert.Equal(GameManager.State.Menu, t.Game.GameState);
			Assert.Contains("UI_StatsMenu", t.Show("screens:"));
			// The four earlier cuts scored 1 each, so the stored record is 4.
			Assert.Equal(4, t.Game.statsManager.loadlRecord());
		}
	}

	[Fact]
	public void SpacePauseButtonAndAppPausePauseAndResumeTakesOneAndAHalfSeconds()
	{
		using (TestGame t = Play(3))
		{
			Blur blur = GameObject.FindGameObjectWithTag("EffectsCamera").GetComponent<Blur>();
			// Space pauses the run, stopping time at scale 0 and turning on the blur.
			t.Run("wait 0.5", "key Space");
			string shape = t.Show("shape ");
			Assert.Equal(GameManager.State.Pause, t.Game.GameState);
			Assert.Equal(0f, Time.timeScale);
			Assert.Contains("UI_Pause", t.Show("screens:"));
			Assert.True(blur.enabled);

			t.Run("wait 1", "press ResumeBtn", "wait 0.2");
			Assert.DoesNotContain("UI_Pause", t.Show("screens:"));
			Assert.False(blur.enabled);
			Assert.Equal(shape, t.Show("shape "));
			// After resuming, time holds at 0 for at least 1.4 s and runs at 1 by 1.6 s, the
			// title's one and a half seconds.
			t.Run("wait 1.2");
			Assert.Equal(0f, Time.timeScale);
			t.Run("wait 0.2");
			Assert.Equal(1f, Time.timeScale);

			t.Run("press PauseBtn");
			Assert.Equal(GameManager.State.Pause, t.Game.GameState);
			// An app pause after a full resume pauses the run again and brings the pause screen
			// back.
			t.Run("press ResumeBtn", "wait 1.6", "pause");
			Assert.Equal(GameManager.State.Pause, t.Game.GameState);
			Assert.Contains("UI_Pause", t.Show("screens:"));
		}
	}

	[Fact]
	public void ASlowMotionBoxSlowsTimeForTenSecondsWithACountdown()
	{
		using (TestGame t = Play(21))
		{
			Cuts(t, 4);
			Assert.NotNull(Cut(t, 0.8f, -1f, "slowmoBox"));
			Assert.True(t.Game.explosionAnim.explosion.activeSelf);
			Assert.True(Played("dingCombo") > 0 && Played("swooshCombo") > 0);
			Assert.True(CameraMoved());
			// The big countdown stays empty until the slow motion starts 0.75 s later.
			Assert.Equal("", t.Show("big banner:"));

			t.Run("wait 0.75");
			float start = Time.realtimeSinceStartup;
			Assert.Equal("banner: >> SlowMo <<", t.Show("banner:"));
			Assert.Equal("big banner: 9", t.Show("big banner:"));
			Assert.Equal(0.6f, Time.timeScale);
			Assert.True(t.Game.visualEffects.inverterMesh.activeSelf);
			Assert.Contains("whitebox", t.Show("shape "));

			// Cuts keep the run going for the 10 real seconds.
			while (Time.realtimeSinceStartup < start + 9.7f) Cuts(t, 1);
			// At 9.7 s of real time the countdown reads 0 with time still at 0.6, and half a
			// second later both are cleared.
			Assert.Equal("big banner: 0", t.Show("big banner:"));
			Assert.Equal(0.6f, Time.timeScale);
			t.Run("wait 0.5");
			Assert.Equal("", t.Show("big banner:"));
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void ResumingDuringTheSlowMotionCountdownRunsOnSlowed()
	{
		using (TestGame t = Play(21))
		{
			Cuts(t, 4);
			Assert.NotNull(Cut(t, 0.8f, -1f, "slowmoBox"));
			// Pausing and resuming 0.75 s in, once the slow motion has begun, keeps the 0.6 time
			// scale rather than going back to 1.
			t.Run("wait 0.75", "key Space", "press ResumeBtn", "wait 1.6");
			Assert.Equal(GameManager.State.Running, t.Game.GameState);
			Assert.Equal(0.6f, Time.timeScale);
		}
	}

	[Fact]
	public void AMultiSlicerBoxCutsAlongTwoMoreLinesForAWhile()
	{
		using (TestGame t = Play(2))
		{
			Cuts(t, 4);
			Assert.NotNull(Cut(t, 0.8f, -1f, "multislicerBox"));
			t.Run("wait 0.75");
			float start = Time.realtimeSinceStartup;
			Assert.Equal("banner: >> Multi Slicer <<", t.Show("banner:"));
			// The multi slicer adds Line1 and Line2 to the base line.
			Assert.Equal("screens: UI_Score, UI_Currency, Line, Line1, Line2", t.Show("screens:"));

			// A shape at y 2.3 is only on Line1.
			int score = t.Game.scoreManager.getScore();
			// Held at 2.3, the shape is only near Line1 at 2, so the cut scores a single point.
			Assert.NotNull(Cut(t, 2.3f, -1f));
			Assert.Equal(score + 1, t.Game.scoreManager.getScore());

			while (Time.realtimeSinceStartup < start + 11.5f) Cuts(t, 1);
			Assert.Equal("screens: UI_Score, UI_Currency, Line", t.Show("screens:"));
		}
	}
}
