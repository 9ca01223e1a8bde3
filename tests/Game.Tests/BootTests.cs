/*
 * Boots twice on one prefs file: the first boot goes straight into the tutorial run, and the
 * second stops at the main menu with no cut line and no shape, so the first boot must have saved
 * the tutorial as played.
 */
using Xunit;

public class BootTests
{
	[Fact]
	public void AFirstBootStartsTheTutorialAndTheNextOneShowsTheMainMenu()
	{
		using (var t = new TestGame().Boot())
		{
			t.Run("wait 2.5");
			Assert.Equal(GameManager.State.Running, t.Game.GameState);
			Assert.True(t.Game.gameController.tutorial);
			Assert.DoesNotContain("UI_MainMenu", t.Show("screens:"));
			Assert.Contains("Line", t.Show("screens:"));
			Assert.Contains("whitebox", t.Show("shape "));

			t.Run("quit");
			// Boot reuses the same prefs file, so only what the first boot saved carries over.
			t.Boot().Run("wait 3");
			Assert.Equal(GameManager.State.Menu, t.Game.GameState);
			Assert.False(t.Game.gameController.tutorial);
			Assert.Contains("UI_MainMenu", t.Show("screens:"));
			Assert.DoesNotContain("Line", t.Show("screens:"));
			Assert.Equal("", t.Show("shape "));
		}
	}
}
