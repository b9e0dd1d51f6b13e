/*
 * Builds the sorting mini game by hand, opens it from the map at a saved item index, then sorts
 * the grid's front item to the left or right. Sort reads the front item's tag to choose the right
 * or wrong side and waits 0.4 seconds after each choice. The tests follow the score label, the
 * clock, the saved index and which popup ends a round.
 */
using UnityEngine;
using Xunit;

/// <summary>J11: the sorting mini game, from the map and from a locked tool's popup.</summary>
public class MiniGameTests : GameTest
{
	/// <summary>
	/// The mini game: a row of items from five templates (three dresses, two shoes) at the grid,
	/// the dress basket where a right sort lands (+120, -120) and the shoe basket where a left one does.
	/// </summary>
	public static MiniGame Prefab ()
	{
		MiniGame game = global::Boot.Prefab<MiniGame> (GameManager.GameState.Minigame);
		GameObject root = game.gameObject;
		root.tag = "MiniGame";
		game.objectGrid = Make ("Grid", root, 0f, 0f, typeof(UIGrid));
		// cellWidth 100 spaces the dealt items along the grid.
		game.objectGrid.GetComponent<UIGrid> ().cellWidth = 100f;
		game.objectItems = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// The five templates start hidden at y 3000; indices 0 to 2 are tagged Dress and 3 to
			// 4 Shoe, the tags the baskets test for.
			game.objectItems [i] = Make (i < 3 ? "Dress" : "Shoe", root, 0f, 3000f, typeof(UISprite), typeof(BoxCollider), typeof(TweenPosition), typeof(DestroyGameObject));
			game.objectItems [i].tag = i < 3 ? "Dress" : "Shoe";
			game.objectItems [i].GetComponent<DestroyGameObject> ().enabled = false;
			game.objectItems [i].SetActive (false);
		}
		game.objParent = Make ("Sorted", root, 0f, 0f).transform;
		game.dressBaseCol = Make ("DressBasket", root, 120f, -120f, typeof(BoxCollider), typeof(MiniGameController));
		game.shoeBaseCol = Make ("ShoeBasket", root, -120f, -120f, typeof(BoxCollider), typeof(MiniGameController));
		Basket (game.dressBaseCol, "Dress", "Shoe");
		Basket (game.shoeBaseCol, "Shoe", "Dress");
		// Every index gets 15 items to sort and a target of 3, and the tool keys cycle through
		// eight entries, so indices 0 and 8 both unlock 01_magicStick.
		game.sortingItemsCount = new int[12];
		game.levelwiseScoreCount = new int[12];
		game.levelwiseMinigameToolsString = new string[12];
		game.minigameGiftsObjects = new GameObject[12];
		for (int i = 0; i < 12; i++) {
			game.sortingItemsCount [i] = 15;
			game.levelwiseScoreCount [i] = 3;
			game.levelwiseMinigameToolsString [i] = new[] { "01_magicStick", "01_towel", "01_dress", "01_crown", "01_color", "01_level", "02_level", "03_level" } [i % 8];
			// Gifts sit off screen at x -9000, 300 apart, hidden until a round is won.
			game.minigameGiftsObjects [i] = Make ("Gift" + i, root, -9000f, 300f * i);
			game.minigameGiftsObjects [i].SetActive (false);
		}
		Fill (game);
		// The popups are hidden after Fill, so tests see them only when the game shows them.
		game.congratulationPopUp.SetActive (false);
		game.scoreBoard.SetActive (false);
		game.sortPopUp.SetActive (false);
		return game;
	}

	static void Basket (GameObject basket, string correctTag, string wrongTag)
	{
		MiniGameController controller = basket.GetComponent<MiniGameController> ();
		controller.correctTag = correctTag;
		controller.wrongTag = wrongTag;
		controller.sparkle = Make ("Sparkle", basket, 0f, 500f, typeof(ParticleEmitter));
	}

	MiniGame Open (int savedIndex)
	{
		Boot (Prefab (), MenuTests.Popup<GameOver> (GameManager.GameState.GameOver), MenuTests.Popup<ExitPopUp> (GameManager.GameState.ExitPopUp));
		// The index is saved after Boot but before MiniGameClicked opens the game.
		PlayerPrefs.SetInt ("MiniGameItemsIndex", savedIndex);
		menus.PushMenu (GameManager.GameState.MapScene);
		Host.Step ();
		Find<MapScene> ().MiniGameClicked ();
		Host.Step ();
		return Find<MiniGame> ();
	}

	static string Front (MiniGame game)
	{
		return game.objectGrid.transform.GetChild (0).gameObject.tag;
	}

	static void Sort (MiniGame game, bool right)
	{
		// With right true a Dress goes right and a Shoe left; false reverses both, which makes the
		// sort wrong.
		if (right == (Front (game) == "Dress"))
			game.RightColClicked ();
		else
			game.LeftColClicked ();
		Host.Run (0.4f);
	}

	[Fact]
	public void J11_ARoundSortedToTheGiftUnlocksTheToolAndLeaves ()
	{
		MiniGame game = Open (0);
		Assert.Equal (GameManager.GameState.Minigame, menus.NavigationStackPeek ());
		Assert.True (game.sortPopUp.activeSelf);
		// Opening at index 0 shows the sort popup, 3 still to sort and five items on the grid.
		Assert.Equal ("3", game.scoreLb.text);
		Assert.Equal (5, game.objectGrid.transform.childCount);

		game.SortPopUpOkBtnClicked ();
		// After OK, 2.05 seconds bring the clock to 59, two paused seconds leave it there, and one
		// second after resuming it reads 58.
		Host.Run (2.05f);
		Assert.Equal ("59", game.timeLb.text);
		game.PauseButtonClicked ();
		Host.Run (2f);
		Assert.Equal ("59", game.timeLb.text);
		game.ResumeButtonClicked ();
		Host.Run (1f);
		Assert.Equal ("58", game.timeLb.text);

		Sort (game, true);
		// Each right sort lowers the score by one and takes an item off the grid, 5 to 4; at 0 the
		// index-0 key 01_magicStick is saved.
		Assert.Equal ("2", game.scoreLb.text);
		Assert.Equal (4, game.objectGrid.transform.childCount);
		Sort (game, true);
		Sort (game, true);
		Assert.Equal ("0", game.scoreLb.text);
		Assert.Equal ("True", PlayerPrefs.GetString ("01_magicStick"));
		Assert.True (game.congratulationPopUp.activeSelf);
		Assert.Contains ("event Level Progression|Level Stats|Mini Game Completed|1", Analytics.hits);

		GameObject box = Make ("Box", null, -7000f, 0f, typeof(UISprite));
		// Clicking the gift opens the box sprite and shows gift 0; 4.1 seconds later the map is
		// back on top.
		game.CongratulationPopUpClicked (box);
		Assert.Equal ("gift_box_open", box.GetComponent<UISprite> ().spriteName);
		Assert.True (game.minigameGiftsObjects [0].activeSelf);
		Host.Run (4.1f);
		Assert.Equal (GameManager.GameState.MapScene, menus.NavigationStackPeek ());
	}

	[Fact]
	public void J11_AWrongSortCostsThreeSecondsAndTheClockAtZeroIsGameOver ()
	{
		MiniGame game = Open (0);
		game.SortPopUpOkBtnClicked ();
		Host.Run (2.05f);
		// A wrong sort keeps the score at 3 and all five items, and costs three seconds: 59
		// becomes 56.
		Sort (game, false);
		Assert.Equal ("3", game.scoreLb.text);
		Assert.Equal (56, game.clockTick);
		Assert.Equal (5, game.objectGrid.transform.childCount);

		// clockTick is forced to 1 so one more second reaches 0 and pushes game over.
		game.clockTick = 1;
		Host.Run (1f);
		Assert.Equal ("0", game.timeLb.text);
		Assert.Equal (GameManager.GameState.GameOver, menus.NavigationStackPeek ());
	}

	[Fact]
	public void J11_TheBackKeyLeavesThePausedMiniGamePausedAndThenGoesBackToTheExitPopup ()
	{
		MiniGame game = Open (0);
		game.PauseButtonClicked ();
		// Escape while paused leaves the mini game on top; after Resume, three Escapes reach the
		// exit popup, whose No ends on the main menu.
		Host.PressKey (KeyCode.Escape);
		Host.Step ();
		Assert.Equal (GameManager.GameState.Minigame, menus.NavigationStackPeek ());

		game.ResumeButtonClicked ();
		for (int i = 0; i < 3; i++) {
			Host.PressKey (KeyCode.Escape);
			Host.Step ();
		}
		Assert.Equal (GameManager.GameState.ExitPopUp, menus.NavigationStackPeek ());
		Find<ExitPopUp> ().ExitPopUpNoBtnCallback ();
		Host.Run (1.1f);
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());
	}

	/// <summary>
	/// Three right sorts finish a round: index 5 saves 6 and shows the congratulation popup, while
	/// index 11 stays 11 and shows the score board, whose OK returns to the map.
	/// </summary>
	[Theory]
	[InlineData (5, 6)]
	[InlineData (11, 11)]
	public void J11_AboveIndexFourTheSavedIndexAdvancesUpToElevenThenTheScoreBoard (int index, int next)
	{
		MiniGame game = Open (index);
		for (int i = 0; i < 3; i++)
			Sort (game, true);
		Assert.Equal (next, PlayerPrefs.GetInt ("MiniGameItemsIndex"));
		Assert.Equal (index < 11, game.congratulationPopUp.activeSelf);
		Assert.Equal (index == 11, game.scoreBoard.activeSelf);
		if (index == 11) {
			game.ScoreBoardOkBtnClicked ();
			Host.Run (1.1f);
			Assert.Equal (GameManager.GameState.MapScene, menus.NavigationStackPeek ());
		}
	}
}
