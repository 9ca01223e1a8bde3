/*
 * Drives the tutorial by tapping whenever the shape is held, sampling banners, time scale and
 * power-cut pitch every 0.1 s wait, then checks that the real game is running and the ft
 * preference is 1.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void TheTutorialPlayedThroughStartsTheRealGame()
	{
		using (var t = new TestGame().Boot(3))
		{
			// Tap each time the tutorial holds a shape, until the real game runs.
			var banners = new HashSet<string>();
			var timeScales = new HashSet<float>();
			var pitches = new List<float>();
			t.Run("wait 3");
			// At most 400 passes, about 40 seconds of waits; the loop ends early once the tutorial
			// flag clears.
			for (int i = 0; i < 400 && t.Game.gameController.tutorial; i++)
			{
				banners.Add(t.Show("banner:"));
				timeScales.Add(Time.timeScale);
				if (t.Show("shape ").EndsWith(" held")) t.Run("tap 360 640");
				// Max throws if no object carries the powerCutFx tag, so the effect must exist at
				// every sample.
				float p = GameObject.FindGameObjectsWithTag("powerCutFx").Max(g => g.GetComponent<AudioSource>().pitch);
				// Only changes are kept, so a steady pitch counts once.
				if (pitches.Count == 0 || p != pitches.Last()) pitches.Add(p);
				t.Run("wait 0.1");
			}
			Assert.Superset(new HashSet<string> { "banner: tap the screen / to cut", "banner: when the shape / is on the line",
				"banner: let black boxes go", "banner: cut on climb", "banner: power cut! / cut it while it climbs",
				"banner: tap quick! / get combos", "banner: tap quicker!", "banner: again, quick!", "banner: excellent" }, banners);
			Assert.Contains(0.5f, timeScales);
			// Needs more than five distinct pitches, each above the last; the joined list is the
			// failure message.
			Assert.True(pitches.Count > 5 && pitches.Zip(pitches.Skip(1), (a, b) => b > a).All(up => up), string.Join(" ", pitches));

			t.Run("wait 0.5");
			Assert.Equal(GameManager.State.Running, t.Game.GameState);
			Assert.False(t.Game.gameController.tutorial);
			Assert.Equal("screens: UI_Score, UI_Currency, Line", t.Show("screens:"));
			Assert.Contains("whitebox", t.Show("shape "));
			Assert.Equal(1, PlayerPrefs.GetInt("ft", 0));
		}
	}
}
