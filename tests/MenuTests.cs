/*
 * Provides the Popup builder the other test classes use and tests the main menu and the popup
 * screens. Each popup gets a Base object with enabled scale and position tweens, assigned to
 * whichever of three known fields the popup type declares. The tests press buttons and the back
 * key, then check the navigation stack, the paused flag, opened links and analytics hits after set
 * amounts of simulated time.
 */
using ChartboostSDK;
using UnityEngine;
using Xunit;

/// <summary>J2 main menu, J13 popups, with J18's analytics hits asserted along the way.</summary>
public class MenuTests : GameTest
{
	/// <summary>A popup whose base scales and slides in with enabled tweens, as the scenes hold them.</summary>
	public static T Popup<T> (GameManager.GameState state) where T : BaseMenu
	{
		T popup = global::Boot.Prefab<T> (state, true);
		GameObject basePopup = Make ("Base", popup.gameObject, 0f, 0f, typeof(TweenScale), typeof(TweenPosition));
		basePopup.GetComponent<TweenScale> ().enabled = true;
		basePopup.GetComponent<TweenPosition> ().enabled = true;
		// GetField with only a name finds public fields, so the Base object goes into each of the
		// three names the type declares as public; a type with none keeps its fields unchanged.
		foreach (string field in new[] { "basePopUp", "basePopup", "exitPopup" })
			if (typeof(T).GetField (field) != null)
				typeof(T).GetField (field).SetValue (popup, basePopup);
		return Fill (popup);
	}

	static GameObject Button ()
	{
		// Buttons have no parent and sit at x -3000, with an Animation the privacy test checks.
		return Make ("Button", null, -3000f, 0f, typeof(Animation));
	}

	[Fact]
	public void J2_MainMenuButtons ()
	{
		Boot (Popup<FeedBack> (GameManager.GameState.FeedbackPopUp));
		MainMenuScene main = Find<MainMenuScene> ();

		main.MoreFunButtonClicked ();
		// More Fun sends one ads request, the first in the list.
		Assert.Equal ("showMoreApps Default", Chartboost.requests [0]);

		GameObject privacy = Button ();
		main.PrivacyButtonClicked (privacy);
		Assert.Contains ("http://studio.example/privacy/", Host.OpenedUrls);
		// The privacy button opens its link and plays the button's animation.
		Assert.True (privacy.GetComponent<Animation> ().isPlaying);

		main.StoreButtonClicked (Button ());
		// The store button on the main menu slides in the parental gate rather than opening the
		// store.
		Assert.True (main.NuttyParentalGate.GetComponent<TweenPosition> ().enabled);

		main.FeedbackButtonClicked (Button ());
		Host.Run (1f);
		Assert.Equal (GameManager.GameState.FeedbackPopUp, menus.NavigationStackPeek ());
		FeedBack feedback = Find<FeedBack> ();
		feedback.FeedbackYesButtonClicked ();
		Assert.Equal ("", Host.OpenedUrls [1]);
		// isPaused is set first so No can be seen clearing it; the popup is still on top after 0.5
		// seconds and gone after 1.1.
		Singleton<GameManager>.Instance.isPaused = true;
		feedback.FeedbackNoButtonClicked ();
		Host.Run (0.5f);
		Assert.Equal (GameManager.GameState.FeedbackPopUp, menus.NavigationStackPeek ());
		Host.Run (0.6f);
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());
		Assert.False (Singleton<GameManager>.Instance.isPaused);
		Assert.Null (Find<FeedBack> ());

		Assert.Contains ("event UI Navigation|Button Clicked|Home Screen - More Fun Clicks|1", Analytics.hits);
		Assert.Contains ("event UI Navigation|Button Clicked|Privacy Policy Clicks|1", Analytics.hits);
		Assert.Contains ("event UI Navigation|Button Clicked|IAP Store Clicks|1", Analytics.hits);
		Assert.Contains ("event Networking|Share|Rate Us|1", Analytics.hits);
	}

	[Fact]
	public void J13_ExitAndPrivacyPopupsAndTheBackKey ()
	{
		Boot (Popup<ExitPopUp> (GameManager.GameState.ExitPopUp), Popup<PrivacyPolicyPopUp> (GameManager.GameState.PrivacyPolicyPopUp));
		// Escape on the main menu pushes the exit popup; No closes it between 0.9 and 1.1 seconds.
		Host.PressKey (KeyCode.Escape);
		Host.Step ();
		ExitPopUp exit = Find<ExitPopUp> ();
		exit.ExitPopUpNoBtnCallback ();
		Host.Run (0.9f);
		Assert.Equal (GameManager.GameState.ExitPopUp, menus.NavigationStackPeek ());
		Host.Run (0.2f);
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());

		Host.PressKey (KeyCode.Escape);
		Host.Step ();
		// Yes asks the host to quit and sends the quit analytics hit.
		Find<ExitPopUp> ().ExitPopUpYesBtnCallback ();
		Assert.True (Host.QuitRequested);
		Assert.Contains ("event UI Navigation|Quit Button Clicked|Yes Clicks |1", Analytics.hits);

		menus.PopMenu ();
		menus.PushMenu (GameManager.GameState.PrivacyPolicyPopUp);
		Host.Step ();
		// Paused before OK, which clears the flag and returns to the main menu within 1.1 seconds.
		Singleton<GameManager>.Instance.isPaused = true;
		Find<PrivacyPolicyPopUp> ().OkButtonCallback ();
		Host.Run (1.1f);
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());
		Assert.False (Singleton<GameManager>.Instance.isPaused);

		menus.PushMenu (GameManager.GameState.MapScene);
		// Escape on the map goes straight back to the main menu, with no exit popup.
		Host.PressKey (KeyCode.Escape);
		Host.Step ();
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());
	}

	[Fact]
	public void J13_GameOverRedoRestartsTheLevelAndHomeLeavesIt ()
	{
		Boot (Fill (global::Boot.Prefab<Level7Scene> (GameManager.GameState.Level7)), Popup<GameOver> (GameManager.GameState.GameOver));
		menus.PushMenu (GameManager.GameState.MapScene);
		menus.PushMenu (GameManager.GameState.Level7);
		Host.Step ();
		Level7Scene level = Find<Level7Scene> ();
		menus.PushMenu (GameManager.GameState.GameOver);
		Host.Step ();
		// Redo puts a new Level7 instance on top within 0.1 seconds, and the level 7 screen hit is
		// sent a second time.
		Find<GameOver> ().RedoButtonClicked ();
		Host.Run (0.1f);
		Assert.Equal (GameManager.GameState.Level7, menus.NavigationStackPeek ());
		Assert.False (level == Find<Level7Scene> ());
		Assert.Equal (2, Analytics.hits.FindAll (h => h == "screen Level 7").Count);

		menus.PushMenu (GameManager.GameState.GameOver);
		Host.Step ();
		// Home goes to the main menu and removes the level.
		Find<GameOver> ().HomeButtonClicked ();
		Host.Step ();
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());
		Assert.Null (Find<Level7Scene> ());
	}

	[Fact]
	public void J13_MiniGamePopupPlaysHomesOrCloses ()
	{
		// The mini game prefab comes from MiniGameTests so Play has a mini game to open.
		Boot (Popup<MiniGamePopUp> (GameManager.GameState.MinigamePopUp), MiniGameTests.Prefab ());
		menus.PushMenu (GameManager.GameState.MinigamePopUp);
		Host.Step ();
		Find<MiniGamePopUp> ().PlayBtnClicked ();
		Host.Step ();
		Assert.Equal (GameManager.GameState.Minigame, menus.NavigationStackPeek ());
		Assert.Null (Find<MiniGamePopUp> ());

		menus.PushMenu (GameManager.GameState.MinigamePopUp);
		Host.Step ();
		// Cross closes the popup and leaves the mini game on top after 1.1 seconds; Home instead
		// goes to the main menu.
		Find<MiniGamePopUp> ().CrossButtonClicked ();
		Host.Run (1.1f);
		Assert.Equal (GameManager.GameState.Minigame, menus.NavigationStackPeek ());

		menus.PushMenu (GameManager.GameState.MinigamePopUp);
		Host.Step ();
		Find<MiniGamePopUp> ().HomeBtnClicked ();
		Host.Step ();
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());
	}
}
