/*
 * Drives a returning player through repeated game overs and store presses to check the rewarded
 * video offer, the no-ads purchase and the promotion square. GameOver is the shared path: it can
 * go home first, then starts a run, waits in half-second steps while the state stays Running, and
 * then lets the stats screen settle. Two tests clear a static stub flag before reading it, because
 * tests share the engine's static state.
 */
using Heyzap;
using telbetor.crosspromo;
using UnityEngine;
using Xunit;

public class AdsTests
{
	/// <summary>Plays a game without cutting, up to the stats screen with its buttons in; home first if asked.</summary>
	static void GameOver(TestGame t, bool home = true)
	{
		if (home) t.Run("press HomeBtn");
		t.Run("press play");
		// Sixty half-second waits at most, so a run that never ends stops the loop after 30 s
		// instead of hanging the test.
		for (int i = 0; i < 60 && t.Game.GameState == GameManager.State.Running; i++) t.Run("wait 0.5");
		// The extra 1.3 s lets the stats screen's buttons arrive before the caller presses or
		// reads them.
		t.Run("wait 1.3");
	}

	[Fact]
	public void ACompleteRewardedVideoPays20Coins()
	{
		using (var t = TestGame.Returning(3))
		{
			// The 5th game over shows the free gift, which comes first; the video offer waits for the 6th.
			GameOver(t, false);
			// One game over plus five more makes the sixth, the first one at which the video offer
			// can show.
			for (int i = 0; i < 5; i++) GameOver(t);
			Assert.Contains("UI_VideoAdsScreen", t.Show("screens:"));
			Assert.Contains("rewardedLabel \"20\"", t.Show("texts:"));

			t.Run("press VideoAdsBtn");
			// The press does not leave the video screen at once: it stays up while its label turns
			// to "+ 20".
			Assert.Equal("screens: UI_Score, UI_Currency, UI_VideoAdsScreen", t.Show("screens:"));
			Assert.Contains("rewardedLabel \"+ 20\"", t.Show("texts:"));
			Assert.True(GameObject.FindGameObjectWithTag("giftFx").GetComponent<AudioSource>().isPlaying);

			// The 20 coins land about 1.1 s after the press, and the stats screen returns a second
			// later with the banner counting what is still needed.
			t.Run("wait 1.1");
			Assert.Equal(20, t.Game.currencyManager.getCoins());
			t.Run("wait 1");
			Assert.Equal("screens: UI_Score, UI_Currency, UI_StatsMenu", t.Show("screens:"));
			Assert.Equal("log banner: 160 coins left", t.Show("log banner:"));
		}
	}

	[Fact]
	public void NoAdsUnpaidChangesNothingAndAnApprovedOneStopsTheBanner()
	{
		// This flag is static, so it is cleared first in case an earlier test left the banner
		// shown.
		HZBannerAd.bannerShowing = false;
		using (var t = TestGame.Returning(3))
		{
			t.Run("wait 2");
			Assert.True(HZBannerAd.bannerShowing);
			t.Run("press NoAdsBtn");
			// Without an approval the press only records the product that was asked for, so the
			// banner and the purchase flag stay as they were.
			Assert.Equal("com.example.slicing.inapp.buynoads", ANDROID_InAppBilling.lastPurchase);
			Assert.True(HZBannerAd.bannerShowing);
			Assert.False(t.Game.adManager.PlayerHasBuyNoAds);

			// Only the next purchase is approved, so the second press below is the one that
			// completes.
			ANDROID_InAppBilling.ApproveNextPurchase();
			t.Run("press NoAdsBtn");
			Assert.False(HZBannerAd.bannerShowing);
			// The purchase is stored in the secure prefs under the game's password, and that
			// stored value keeps the banner off after the reboot below.
			Assert.Equal(1, SecurePlayerPrefs.GetInt("PlayerHasBuyNoAds", t.Game.Password_player_pref, 0));
			Assert.False(t.Game.adManager.showSquare());
			t.Run("wait 1.5", "press NoAdsBtn");
			Assert.StartsWith("banner: " + SmartLocalization.LanguageManager.Instance.GetTextValue("inappmanager.adsbuyed"), t.Show("banner:"));

			t.Run("quit");
			// Booting again on the same prefs file checks that the purchase survives a restart,
			// and the info screen then reports it.
			t.Boot(3).Run("wait 6", "press GcBtn", "wait 2");
			Assert.False(HZBannerAd.bannerShowing);
			Assert.Contains("InfoNoAds \"'No-Ads': Active\"", t.Show("texts:"));
		}
	}

	[Fact]
	public void ThePromotionSquareShowsAtTheThirdGameOverAndHomeRemovesIt()
	{
		// Static like the banner flag, so it is cleared before the game overs are counted.
		Promotion.squareShowing = false;
		using (var t = TestGame.Returning(3))
		{
			GameOver(t, false);
			GameOver(t);
			Assert.False(Promotion.squareShowing);

			GameOver(t);
			Assert.True(Promotion.squareShowing);
			// TelbetorSquarePos's screen point, from the top, halved on this 320 dpi screen.
			Assert.Equal(new Vector2(180f, 422.4f), Promotion.squarePosition);

			t.Run("press HomeBtn");
			Assert.False(Promotion.squareShowing);
			Assert.True(Promotion.squareReady && t.Game.adManager.squareIsReady);
		}
	}
}
