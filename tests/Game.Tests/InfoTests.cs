// The info screen's language buttons and the mute button, each kept across a restart.
using System.Linq;
using UnityEngine;
using Xunit;

public class InfoTests
{
	/// <summary>
	/// Reads each language button's toggle in a fixed order, English, French, Spanish, Chinese,
	/// Portuguese, which is the order the restart test compares against.
	/// </summary>
	static bool[] Toggles(InfoManager im)
	{
		return new[] { im.englishBtn, im.frenchBtn, im.espanolhBtn, im.chinoBtn, im.portuguesBtn }
			.Select(b => b.GetComponent<buttonActionNonUI>().toggleOn).ToArray();
	}

	[Fact]
	public void ALanguageChosenOnTheInfoScreenIsKeptAcrossARestart()
	{
		using (var t = TestGame.Returning(1))
		{
			// One press on French changes both the info title and the localised character names.
			t.Run("press GcBtn", "wait 2", "press FrenchButton");
			Assert.Contains("InfoTitle \"À propos\"", t.Show("texts:"));
			Assert.Equal("blanc", t.Game.GetComponent<LocalizationManager>()._charname.id1);
			t.Run("press ChinoButton", "press InfoBackBtn", "wait 1");
			Assert.Contains("UI_MainMenu", t.Show("screens:"));
			// Only the last pick, Chinese, is saved in the secure prefs under the game's password,
			// and the next boot loads that value.
			Assert.Equal("zh-CHS", SecurePlayerPrefs.GetString("_currentLanguage", null, t.Game.Password_player_pref));

			t.Run("quit");
			t.Boot().Run("wait 3");
			Assert.Contains("language zh-CHS", t.Show("sound "));
			// After the reboot only the fourth toggle, Chinese, is on.
			Assert.Equal(new[] { false, false, false, true, false }, Toggles(t.Game.infoManager));
			Assert.Equal("白色", t.Game.GetComponent<LocalizationManager>()._charname.id1);
			t.Run("press GcBtn", "wait 2");
			Assert.Contains("InfoTitle \"关于\"", t.Show("texts:"));
		}
	}

	[Fact]
	public void MuteIsKeptAcrossARestartAndSilencesTheEffects()
	{
		using (var t = TestGame.Returning(1))
		{
			Assert.Contains("sound on", t.Show("sound "));
			t.Run("press MuteBtn");
			Assert.Contains("sound off", t.Show("sound "));

			t.Run("quit");
			t.Boot().Run("wait 3");
			SoundManager s = t.Game.soundManager;
			Assert.True(s.isMute);
			Assert.Equal("sound_off", s.muteButton.transform.FindChild("icon").GetComponent<SpriteRenderer>().sprite.name);
			// With mute restored from prefs, playClick1 does not play this source at all, so its
			// play count stays 0.
			AudioSource click = GameObject.FindGameObjectWithTag("click1Fx").GetComponent<AudioSource>();
			s.playClick1();
			Assert.Equal(0, click.playCount);

			t.Run("press MuteBtn");
			Assert.Contains("sound on", t.Show("sound "));
			s.playClick1();
			// After unmuting, the next click plays exactly once.
			Assert.Equal(1, click.playCount);
		}
	}
}
