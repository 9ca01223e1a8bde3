/*
 * Ends a returning player's run on a black box after a new record and checks the share reward
 * offered on the stats screen. CutTheBlackBox reads the game controller's private shape array by
 * reflection and taps whenever any active shape is within 0.3 of the cut line. Because of that,
 * black boxes get cut too and end the run. One test sets the share stub's static success flag to
 * false and restores it in finally, because the next test sees the same static.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ShareTests
{
	/// <summary>A returning player's game cut by cut, shapes and the black box alike, until the black box ends it on a record.</summary>
	static TestGame CutTheBlackBox()
	{
		var t = TestGame.Returning(3);
		t.Run("press play");
		var shapes = (GameObject[])typeof(GameController).GetField("_spriteAux", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(t.Game.gameController);
		// Capped at 3000 steps of 0.03 s, so a run that never ends cannot hang the test.
		for (int i = 0; i < 3000 && t.Game.GameState == GameManager.State.Running; i++)
		{
			// Unlike GameOverTests.Play, this checks every active shape, black boxes included, so
			// the run ends on a cut rather than a miss.
			if (shapes.Any(s => s.activeInHierarchy && Mathf.Abs(s.transform.position.y - 0.5f) < 0.3f))
				t.Run("tap 360 300");
			t.Run("wait 0.03");
		}
		t.Run("wait 3");
		return t;
	}

	[Fact]
	public void ASharedRewardPays50Coins()
	{
		using (var t = CutTheBlackBox())
		{
			ShareRewardManager share = t.Game.shareRewardmanager;
			Assert.Contains("UI_ShareReward", t.Show("screens:"));
			Assert.Contains("ShareRewardLabel \"50\"", t.Show("texts:"));
			// The share screen shows the very texture the game captured, checked as the same
			// object.
			Assert.Same(t.Game.screenshot_tex2d, share.imageShot.GetComponent<MeshRenderer>().sharedMaterial.mainTexture);
			Assert.True(share.imageShot.activeSelf);

			t.Run("press ShareRewardBtn", "wait 0.1");
			Assert.Same(t.Game.screenshot_tex2d, AndroidSocialGate.lastImage);
			// The caption carries the final score and the game's link.
			Assert.Equal("I scored " + t.Game.scoreManager.getScore() + " points in #Slicing! Beat me: " + t.Game.LinkGame, AndroidSocialGate.lastCaption);
			Assert.Equal("screens: UI_Score, UI_Currency, UI_ShareReward", t.Show("screens:"));
			t.Run("wait 1");
			// The coins land a second after the share and the stats screen a second later, with
			// 180 - 50 = 130 still needed for the gift machine.
			Assert.Equal(50, t.Game.currencyManager.getCoins());
			t.Run("wait 1");
			Assert.Equal("screens: UI_Score, UI_Currency, UI_StatsMenu", t.Show("screens:"));
			Assert.Equal("log banner: 130 coins left", t.Show("log banner:"));
		}
	}

	[Fact]
	public void AFailedSharePaysNothingAndOffersTheButtonAgain()
	{
		using (var t = CutTheBlackBox())
		{
			AndroidSocialGate.shareSucceeds = false;
			try { t.Run("press ShareRewardBtn", "wait 0.1"); }
			finally { AndroidSocialGate.shareSucceeds = true; }
			// A failed share shows the localised error message and pays no coins.
			Assert.Equal(SmartLocalization.LanguageManager.Instance.GetTextValue("shareReward.errorShare"), AndroidMessage.lastMessage);
			t.Run("wait 2.5");
			Assert.Equal(0, t.Game.currencyManager.getCoins());
			Assert.Contains("UI_StatsMenu, UI_ShareReward", t.Show("screens:"));
			// The share button stays offered, so the player can try again.
			Assert.Contains("ShareRewardBtn", t.Show("buttons:"));
		}
	}
}
