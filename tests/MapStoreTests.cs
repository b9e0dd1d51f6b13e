/*
 * Opens the map from the main menu with a store popup and plain level and mini-game prefabs, then
 * checks how saved progress and purchases lock, label and route the stage buttons. Progress is
 * written to PlayerPrefs before OpenMap, and purchases are marked paid with MarkPaidForTest either
 * before opening or before a store callback. Map visits are repeated by popping and pushing the
 * map, which is found again afterwards, and ad tests count the ads shown over those visits.
 */
using ChartboostSDK;
using UnityEngine;
using Xunit;

/// <summary>J3 the map and J12 the store with billing.</summary>
public class MapStoreTests : GameTest
{
	/// <summary>
	/// Loads a level's prefab as a plain BaseMenu, enough for the map to push it.
	/// </summary>
	static BaseMenu Level (GameManager.GameState state)
	{
		return global::Boot.Prefab<BaseMenu> (state);
	}

	MapScene OpenMap ()
	{
		// Boot gets the store and the four places these tests reach: levels 1, 3 and 5 and the
		// mini game.
		Boot (MenuTests.Popup<Store> (GameManager.GameState.Store), Level (GameManager.GameState.Level1), Level (GameManager.GameState.Level3),
			Level (GameManager.GameState.Level5), Level (GameManager.GameState.Minigame));
		Find<MainMenuScene> ().PlayButtonClicked ();
		Host.Step ();
		return Find<MapScene> ();
	}

	static string Sprite (GameObject go)
	{
		return go.GetComponent<UISprite> ().spriteName;
	}

	[Fact]
	public void J3_StagesUnlockFromProgressAndTheirButtonsLeadOn ()
	{
		// With these saves the map shows level 2 labelled and animated, level 3 unlabelled, level
		// 5 labelled and unlocked, level 6 locked and level 8 clickable.
		PlayerPrefs.SetString ("LevelOneDone", "True");
		PlayerPrefs.SetString ("01_level", "True");
		PlayerPrefs.SetString ("LevelSevenDone", "True");
		PlayerPrefs.SetInt ("MiniGameItemsIndex", 7);
		MapScene map = OpenMap ();
		Assert.Equal ("level_2_label", Sprite (map.levelTwoBtn));
		Assert.True (map.levelTwoAnimSp.GetComponent<UISpriteAnimation> ().enabled);
		Assert.NotEqual ("level_3_label", Sprite (map.levelThreeBtn));
		Assert.Equal ("level_5", Sprite (map.levelFiveBtn.transform.parent.gameObject));
		Assert.Equal ("level_5_label", Sprite (map.levelFiveBtn));
		Assert.False (map.levelFiveBtn.GetComponent<LockUnlockItems> ().isLocked);
		Assert.True (map.levelSixBtn.GetComponent<LockUnlockItems> ().isLocked);
		Assert.True (map.levelEightBtn.collider.enabled);

		int sounds = Host.Played.Count;
		// Clicking level 3 plays no sound and leaves the map on top.
		map.LevelThreeClicked (map.levelThreeBtn);
		Assert.Equal (sounds, Host.Played.Count);
		Assert.Equal (GameManager.GameState.MapScene, menus.NavigationStackPeek ());

		// Level 8 shows the story board in place, and its cross hides it within 1.1 seconds.
		map.LevelEightClicked ();
		Assert.True (map.storyBoard.activeSelf);
		map.FinalStoryCrossBtnClicked ();
		Host.Run (1.1f);
		Assert.False (map.storyBoard.activeSelf);

		map.MoreFunClicked ();
		Assert.Single (Chartboost.requests);
		map.MiniGameClicked ();
		// The mini game takes the saved index 7.
		Assert.Equal (7, Singleton<GameManager>.Instance.minigameLevelIndex);
		Assert.Equal (GameManager.GameState.Minigame, menus.NavigationStackPeek ());
		menus.PopMenu ();
		Host.Step ();
		// After each pop the map is found again instead of reusing the first one.
		Find<MapScene> ().LevelFiveClicked (Find<MapScene> ().levelFiveBtn);
		Assert.Equal (GameManager.GameState.Level5, menus.NavigationStackPeek ());
		Assert.Contains ("event Game_Play|Button Clicked|Level 5|1", Analytics.hits);
		menus.PopMenu ();
		Host.Step ();
		Find<MapScene> ().LevelOneClicked (null);
		Assert.Equal (GameManager.GameState.Level1, menus.NavigationStackPeek ());
	}

	[Fact]
	public void J3_AdsSkipTheFirstVisitThenTakeTurnsUntilAdsFree ()
	{
		MapScene map = OpenMap ();
		// Each of three visits stays 1.3 seconds before the map is popped and pushed again; they
		// show GAMEOVER then MAINMENU ads, two ads for three visits.
		for (int visit = 0; visit < 3; visit++) {
			Host.Run (1.3f);
			menus.PopMenu ();
			menus.PushMenu (GameManager.GameState.MapScene);
		}
		Assert.Equal (new[] { eGameStates.GAMEOVER, eGameStates.MAINMENU }, AdsManager.shownAds);

		// After the paid ads-free purchase one more visit adds no ad, and the key is saved as
		// lower-case true, unlike the True the level keys use.
		Unibiller.MarkPaidForTest (InAppPurchaseX.SKU_PURCHASE_ADSFREE);
		menus.PushMenu (GameManager.GameState.Store);
		Host.Step ();
		Find<Store> ().AdsFreeItemsCallback ();
		Host.Run (1.1f);
		menus.PopMenu ();
		menus.PushMenu (GameManager.GameState.MapScene);
		Host.Run (1.3f);
		Assert.Equal (2, AdsManager.shownAds.Count);
		Assert.Equal ("true", PlayerPrefs.GetString (InAppPurchaseX.SKU_PURCHASE_ADSFREE));
	}

	[Fact]
	public void J12_UnpaidPurchasesUnlockNothingAndLeaveALockedLevel ()
	{
		MapScene map = OpenMap ();
		map.LevelFiveClicked (map.levelFiveBtn);
		// Each of the three purchases is tried unpaid in a freshly pushed store, and each close
		// ends on the map rather than in level 5.
		foreach (System.Action<Store> buy in new System.Action<Store>[] { s => s.BuyLevelsCallback (), s => s.BuyWardrobeCallback (), s => s.BuyAllItemsCallback () }) {
			menus.PushMenu (GameManager.GameState.Store);
			Host.Step ();
			buy (Find<Store> ());
			Host.Run (1.1f);
			Assert.Equal (GameManager.GameState.MapScene, menus.NavigationStackPeek ());
		}
		// The log shows the levels purchase refused as unpaid and the bundle purchase failing.
		Assert.Contains ("Unibill: purchase com.prideto.fashionfiasco.levels unpaid", Host.Log);
		Assert.Contains ("Unibill OnPurchaseFailed : com.prideto.fashionfiasco.all", Host.Log);
		Assert.Equal ("", PlayerPrefs.GetString (InAppPurchaseX.SKU_PURCHASE_LEVELS));
		Assert.Equal ("", PlayerPrefs.GetString ("level2_dress"));
		Assert.True (Find<MapScene> ().levelFiveBtn.GetComponent<LockUnlockItems> ().isLocked);
		Assert.Contains ("event IAP|IAP Clicked|Unlock Levels Clicks|1", Analytics.hits);
	}

	[Fact]
	public void J12_APaidLevelsPurchaseUnlocksEveryStageAtOnceAndOnTheNextVisit ()
	{
		MapScene map = OpenMap ();
		// Paid before the store opens, one levels purchase relabels level 4, changes level 7's
		// frame sprite, saves 03_level and lets level 3 open.
		Unibiller.MarkPaidForTest (InAppPurchaseX.SKU_PURCHASE_LEVELS);
		map.StoreBtnClicked ();
		Host.Step ();
		Find<Store> ().BuyLevelsCallback ();
		Host.Run (1.1f);
		Assert.Equal (GameManager.GameState.MapScene, menus.NavigationStackPeek ());
		Assert.Equal ("level_4_label", Sprite (map.levelFourBtn));
		Assert.Equal ("level_7", Sprite (map.levelSevenBtn.transform.parent.gameObject));
		Assert.True (map.levelEightBtn.collider.enabled);
		Assert.Equal ("True", PlayerPrefs.GetString ("03_level"));
		Assert.Contains ("event IAP|IAP Purchase|Levels Purchases|1", Analytics.hits);

		map.LevelThreeClicked (map.levelThreeBtn);
		Assert.Equal (GameManager.GameState.Level3, menus.NavigationStackPeek ());
		menus.PopMenu ();
		Host.Step ();
		// Level 6 stays unlocked on the map found after the pop.
		Assert.False (Find<MapScene> ().levelSixBtn.GetComponent<LockUnlockItems> ().isLocked);
	}

	[Fact]
	public void J12_APaidBundleUnlocksEverythingAndIsRestoredAtStart ()
	{
		// Paid before opening, the bundle is applied at start: the levels key, each listed tool
		// key and a mini game index of 11, with no ads on later visits.
		Unibiller.MarkPaidForTest (InAppPurchaseX.SKU_PURCHASE_ALL);
		OpenMap ();
		Assert.Equal ("True", PlayerPrefs.GetString (InAppPurchaseX.SKU_PURCHASE_LEVELS));
		foreach (string key in new[] { "01_level", "01_magicStick", "01_color", "level2_dress", "level4_shoe" })
			Assert.Equal ("True", PlayerPrefs.GetString (key));
		Assert.Equal (11, PlayerPrefs.GetInt ("MiniGameItemsIndex"));
		Host.Run (1.3f);
		menus.PopMenu ();
		menus.PushMenu (GameManager.GameState.MapScene);
		Host.Run (1.3f);
		Assert.Empty (AdsManager.shownAds);

		Find<MapScene> ().StoreBtnClicked ();
		Host.Step ();
		Find<Store> ().RestoreItemsCallback ();
		// Restoring completes the bundle a second time, so its completion line is logged twice.
		Assert.Equal (2, Host.Log.FindAll (l => l == "Unibill OnPurchaseComplete : com.prideto.fashionfiasco.all").Count);
	}
}
