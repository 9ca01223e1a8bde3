/*
 * Checks the gift machine end to end. A returning player with 360 coins opens it from the main
 * menu, pulls the gate, and gets a locked character unlocked and made the active shape, then
 * shares it and closes back to the menu. A second pull spends the remaining 180, after which the
 * machine's button no longer shows. The private _gifts array is read by reflection to check where
 * the boxes rest.
 */
using System.Reflection;
using Xunit;

public class GiftMachineTests
{
	[Fact]
	public void TheGiftMachineTakes180CoinsAndGivesALockedCharacterThatBecomesTheShape()
	{
		using (var t = new TestGame().Boot(3))
		{
			// A returning player (the first boot marks the tutorial as played) with twice the cost in coins.
			t.Game.currencyManager.addCoinsToInventory(360);
			// Quitting and rebooting makes the game read the coins and the played tutorial back
			// from the prefs file.
			t.Run("quit");
			t.Boot(3).Run("wait 4");
			var ru = t.Game.randomUnlockManager;
			int locked = t.Game.slideChars.getCountLockedChars();
			Assert.Contains("NewObjectBtn", t.Show("buttons:"));

			t.Run("press NewObjectBtn", "wait 2");
			Assert.Contains("UI_RandomUnlockCharacter", t.Show("screens:"));
			Assert.DoesNotContain("UI_MainMenu", t.Show("screens:"));
			Assert.DoesNotContain("GateBtn", t.Show("buttons:"));
			Assert.False(ru.papersParticles.activeSelf || ru.theBright.activeSelf);
			// The gate button is still missing 2 s after the press and shows by 2.6 s.
			t.Run("wait 0.6");
			Assert.Contains("GateBtn", t.Show("buttons:"));

			t.Run("press GateBtn", "wait 7");
			// One pull costs 180, half of the 360 given.
			Assert.Equal(180, t.Game.currencyManager.getCoins());
			// After the pull the gate has turned a quarter turn, compared to one decimal place.
			Assert.Equal(90f, ru.gate.transform.localEulerAngles.z, 1);
			int id = t.Game.slideChars.getActiveCharacterID();
			Assert.True(t.Game.slideChars.getItemInfo(id).unlock);
			Assert.Equal(locked - 1, t.Game.slideChars.getCountLockedChars());
			Assert.True(ru.papersParticles.activeSelf && ru.smokeParticles.activeSelf && ru.theBright.activeSelf);
			string name = ru.captionDescription.GetComponent<UnityEngine.TextMesh>().text;
			Assert.Contains("CaptionTitle \"new character!\", CaptionDescription \"" + name + "\"", t.Show("texts:"));
			Assert.Contains("CloseBtn, GiftShareBtn", t.Show("buttons:"));

			t.Run("press GiftShareBtn", "wait 0.1");
			Assert.Equal("new character! " + name + " #Slicing " + t.Game.LinkGame, AndroidSocialGate.lastMessage);

			t.Run("press CloseBtn", "wait 2");
			Assert.Contains("UI_MainMenu", t.Show("screens:"));
			Assert.DoesNotContain("UI_RandomUnlockCharacter", t.Show("screens:"));
			// The unlocked character's item is what the game controller now launches.
			Assert.StartsWith("Item" + id + "(", t.Game.gameController.sprite.name);

			// The gate, now a quarter turn round, holds the next pull's boxes until it turns again.
			t.Run("press NewObjectBtn", "wait 2.6");
			var gifts = (UnityEngine.GameObject[])typeof(RandomUnlockCharacterManager).GetField("_gifts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ru);
			// Every box stays above y -0.5 while the turned gate holds them.
			Assert.All(gifts, g => Assert.True(g.transform.position.y > -0.5f));
			t.Run("press GateBtn", "wait 7", "press CloseBtn", "wait 2");
			Assert.Equal(locked - 2, t.Game.slideChars.getCountLockedChars());
			// With 0 coins left, the machine's button is no longer offered.
			Assert.DoesNotContain("NewObjectBtn", t.Show("buttons:"));
		}
	}
}
