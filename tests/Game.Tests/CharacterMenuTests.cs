// The character menu: browse with drags, select, unlock with coins, buy a gift, back to
// the stats screen. Each test starts as a returning player (the tutorial marked as played).
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class CharacterMenuTests
{
	static TestGame Returning(params string[] prefs)
	{
		var t = TestGame.Returning(3, prefs);
		t.Run("press CharactersBtn", "wait 1");
		return t;
	}

	[Fact]
	public void ASelectedCharacterIsLaunchedInTheNextRun()
	{
		using (var t = Returning())
		{
			t.Run("drag 400 700 250 700", "wait 2");
			Assert.Contains("TextAction \"ball\"", t.Show("texts:"));
			t.Run("press ButtonAction", "wait 1.6");	// the twitter item: its page, then the unlock
			Assert.Equal("banner: ball unlock", t.Show("banner:"));
			t.Run("press ButtonAction", "wait 1");
			Assert.Equal("screens: UI_MainMenu, UI_Currency", t.Show("screens:"));
			Assert.Contains("character 2", t.Show("sound "));
			t.Run("press play", "wait 3.5");
			Assert.StartsWith("shape Item2(", t.Show("shape "));
		}
	}

	[Fact]
	public void TheCocktailMixesTheUnlockedShapesAndEachKeepsItsScale()
	{
		using (var t = TestGame.Returning(8))
		{
			t.Run("press CharactersBtn", "wait 1");
			t.Game.slideChars.setItemUnlock(20);	// a jelly, as the gift machine unlocks one
			t.Run("drag 700 700 0 700", "drag 700 700 0 700", "drag 700 700 0 700", "wait 3", "drag 300 700 400 700", "wait 2");
			Assert.Contains("TextAction \"Cocktail\"", t.Show("texts:"));
			t.Run("press ButtonAction", "wait 1", "press play", "wait 3.5");

			// Every launch, a jelly's again among them, takes its own scale: 1.2 for the jelly, 1 for the others.
			var launched = new List<string>();
			for (int n = 0; n < 8; n++)
			{
				UnityEngine.GameObject g = PlayTests.Cut(t, 0.8f, -1f);
				Assert.NotNull(g);
				launched.Add(g.name.Split('(')[0] + " " + g.transform.localScale.x);
			}
			Assert.Equal(new[] { "Item0 1", "Item20 1.2" }, launched.Distinct().OrderBy(s => s));
		}
	}

	[Fact]
	public void ACoinsItemUnlocksWithEnoughCoinsOnly()
	{
		using (var t = Returning())
		{
			// The catalogue's one coins item (the cocktail) is unlocked on every load: price item 4.
			t.Game.slideMenuManager.items[4].howUnlock = SlideCharacterItem.unlockType.coins;
			t.Game.slideMenuManager.items[4].price = 100;
			t.Game.currencyManager.addCoinsToInventory(60);
			t.Run("drag 450 700 250 700", "wait 2");
			Assert.Contains("label \"100\", TextAction \"green apple\"", t.Show("texts:"));

			t.Run("press ButtonAction");
			Assert.Contains("coins 60", t.Show("state "));
			Assert.Equal("", t.Show("banner:"));
			Assert.False(t.Game.slideChars.getItemInfo(4).unlock);

			t.Game.currencyManager.addCoinsToInventory(60);
			t.Run("press ButtonAction");
			Assert.Contains("coins 20", t.Show("state "));
			Assert.Equal("banner: green apple unlock", t.Show("banner:"));
			t.Game.slideChars.loadAllCharacters();
			Assert.True(t.Game.slideChars.getItemInfo(4).unlock);
		}
	}

	[Fact]
	public void AnUnpaidGiftBringsTheMenuBack()
	{
		using (var t = Returning())
		{
			t.Run("drag 700 700 0 700", "drag 700 700 0 700", "drag 700 700 0 700", "wait 3");
			Assert.Contains("label \"Get\", TextAction \"buy a gift\"", t.Show("texts:"));
			ANDROID_InAppBilling.lastPurchase = null;
			t.Run("press ButtonAction");
			Assert.Equal("com.example.slicing.inapp.buygift", ANDROID_InAppBilling.lastPurchase);
			Assert.Equal(GameManager.State.Menu, t.Game.GameState);
			Assert.Equal("screens: UI_Currency, UI_SlideMenuManager, UI_ItemsHolder", t.Show("screens:"));
			Assert.Contains("coins 0", t.Show("state "));
		}
	}

	[Fact]
	public void ClosingTheMenuOpenedFromStatsBringsBackTheStatsAndItsOffer()
	{
		using (var t = Returning("_gamesToGift\t4"))
		{
			t.Run("press ButtonAction", "press play", "wait 14");
			Assert.Contains("UI_StatsMenu, UI_FreeGiftScreen", t.Show("screens:"));
			t.Run("press CharBtn", "wait 1");
			Assert.Equal("screens: UI_Currency, UI_SlideMenuManager, UI_ItemsHolder", t.Show("screens:"));
			t.Run("press ButtonAction", "wait 1");
			Assert.Equal("screens: UI_Score, UI_Currency, UI_StatsMenu, UI_FreeGiftScreen", t.Show("screens:"));
		}
	}
}
