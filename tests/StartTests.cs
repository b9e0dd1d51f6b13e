/*
 * Booting restores billing and shows the main menu, and the play button then moves to the map and
 * logs its screen.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void J1_StartShowsTheMainMenuWithBillingRestoredThenPlayShowsTheMap ()
	{
		Boot ();
		Assert.True (Unibiller.Initialised);
		Assert.Contains ("Unibill OnTransactionsRestored SUCCESS", Host.Log);
		Assert.NotEqual ("True", PlayerPrefs.GetString (InAppPurchaseX.SKU_PURCHASE_LEVELS));
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());
		Assert.Contains ("screen MainMenuScreen", Analytics.hits);
		Assert.Equal ("Sounds/MenuBackground", Host.Played [0]);

		Find<MainMenuScene> ().PlayButtonClicked ();
		Host.Run (0.1f);
		Assert.Equal (GameManager.GameState.MapScene, menus.NavigationStackPeek ());
		Assert.Contains ("screen Map Scene", Analytics.hits);
		Assert.Null (Find<MainMenuScene> ());
	}
}
