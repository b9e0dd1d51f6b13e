/*
 * Builds level 6, a timed hunt for gem buttons, and level 7, a piece-to-slot puzzle, and opens
 * each through the map's stage buttons with the levels purchase marked paid. Level 6 tests follow
 * the clock and score labels and end on the map or the game-over popup. Level 7 tests drag pieces
 * onto slots and check which pieces snap and which slots close.
 */
using UnityEngine;
using Xunit;

/// <summary>J9 level 6 and J10 level 7, both paid, from the map's stage buttons.</summary>
public class Level67Tests : GameTest
{
	static Level6Scene Level6 ()
	{
		// Eight gems, 100 apart along y -500, are added after FillLevel as the level root's last
		// children, which is where the finishing test looks for them.
		Level6Scene level = FillLevel (global::Boot.Prefab<Level6Scene> (GameManager.GameState.Level6));
		string[] colours = { "purpleJem", "greenJem", "blueJem", "orangeJem" };
		for (int i = 0; i < 8; i++)
			Make (colours [i % 4], level.gameObject, 100f * i, -500f, typeof(BoxCollider), typeof(TweenScale));
		return level;
	}

	Level6Scene Open6 ()
	{
		Unibiller.MarkPaidForTest (InAppPurchaseX.SKU_PURCHASE_LEVELS);
		return OpenLevel<Level6Scene> ("LevelSixClicked", Level6 (), MenuTests.Popup<GameOver> (GameManager.GameState.GameOver));
	}

	[Fact]
	public void J9_TheClockStartsWhenTheStoryboardCloses ()
	{
		Unibiller.MarkPaidForTest (InAppPurchaseX.SKU_PURCHASE_LEVELS);
		// Opened with ShowLevel, the level stays up through 61 seconds, and the clock reads 59
		// only 2.1 seconds after the storyboard cross is clicked.
		Level6Scene level = ShowLevel<Level6Scene> ("LevelSixClicked", Level6 (), MenuTests.Popup<GameOver> (GameManager.GameState.GameOver));
		Host.Run (61f);
		Assert.Equal (GameManager.GameState.Level6, menus.NavigationStackPeek ());
		level.StoryboardCrossBtnClicked ();
		Host.Run (2.1f);
		Assert.Equal ("59", level.timeLb.text);
	}

	[Fact]
	public void J9_TheClockFallsBySecondsAndEightGemsFinishTheLevel ()
	{
		Level6Scene level = Open6 ();
		Host.Run (1f);
		// The clock is read after one second and expected one lower a second later.
		int time = int.Parse (level.timeLb.text);
		Host.Run (1f);
		Assert.Equal (time - 1, int.Parse (level.timeLb.text));

		for (int i = 0; i < 8; i++)
			level.ObjectsBtnCallBack (level.transform.GetChild (level.transform.childCount - 8 + i).gameObject);
		Assert.Equal ("8", level.scoreLb.text);
		Assert.Equal ("2", level.blueLabel.text);
		Host.Run (2.1f);
		Assert.Equal ("True", PlayerPrefs.GetString ("LevelSixDone"));
		Assert.Equal (GameManager.GameState.MapScene, menus.NavigationStackPeek ());
		Assert.Contains ("event Level Progression|Level Stats|Level 6 Completed|1", Analytics.hits);
	}

	[Fact]
	public void J9_AWrongTapMovesTheRedCrossToTheTouchAndTheClockAtZeroIsGameOver ()
	{
		Level6Scene level = Open6 ();
		// A touch at (1024, 768) and the wrong-tap callback put the cross at y 5 and x 5 × 1024 /
		// 768, about 6.667.
		Host.Touch (new Vector2 (1024f, 768f));
		level.WrongClickCallBack ();
		Assert.Equal (5f, level.wrong_tap_image.transform.position.y, 3);
		Assert.Equal (5f * 1024f / 768f, level.wrong_tap_image.transform.position.x, 3);

		// 60 seconds from opening bring the clock to 0 and push the game-over popup.
		Host.Run (60f);
		Assert.Equal (GameManager.GameState.GameOver, menus.NavigationStackPeek ());
		Assert.Equal ("0", level.timeLb.text);
	}

	Level7Scene Open7 ()
	{
		Level7Scene level = global::Boot.Prefab<Level7Scene> (GameManager.GameState.Level7);
		level.gameObject.tag = "Level7";
		// Eight pieces along y -300 and eight slots straight above at y 300; slot i names piece i
		// and records its own position, where a matched piece ends up.
		for (int i = 0; i < 8; i++) {
			GameObject piece = Make ("Piece" + i, level.gameObject, 100f * i, -300f, typeof(UISprite), typeof(BoxCollider), typeof(UIDragObject));
			LevelSevenPuzzle slot = Make ("Slot" + i, level.gameObject, 100f * i, 300f, typeof(BoxCollider), typeof(LevelSevenPuzzle)).GetComponent<LevelSevenPuzzle> ();
			slot.colName = piece.name;
			slot.pos = slot.transform.localPosition;
			Fill (slot);
		}
		Unibiller.MarkPaidForTest (InAppPurchaseX.SKU_PURCHASE_LEVELS);
		level = OpenLevel<Level7Scene> ("LevelSevenClicked", FillLevel (level));
		Assert.True (level.handPointer.activeSelf);
		return level;
	}

	[Fact]
	public void J10_EightPiecesSnappedIntoTheirSlotsFinishTheLevel ()
	{
		Level7Scene level = Open7 ();
		level.GemsItemsPressed ();
		Assert.False (level.handPointer.activeSelf);
		for (int i = 0; i < 8; i++)
			Drag (Child (level, "Piece" + i), At (Child (level, "Slot" + i)));
		// After snapping, the last piece sits at its slot's y of 300.
		Assert.Equal (300f, Child (level, "Piece7").transform.localPosition.y);
		Host.Run (2.1f);
		Assert.Equal ("True", PlayerPrefs.GetString ("LevelSevenDone"));
		Assert.Equal (GameManager.GameState.MapScene, menus.NavigationStackPeek ());
	}

	[Fact]
	public void J10_APieceDroppedOnAnotherSlotStaysLoose ()
	{
		Level7Scene level = Open7 ();
		// A wrong drop leaves the piece draggable and the slot's collider on; the right piece then
		// turns that collider off, and one match does not save LevelSevenDone.
		Drag (Child (level, "Piece0"), At (Child (level, "Slot1")));
		Assert.True (Child (level, "Piece0").GetComponent<UIDragObject> ().enabled);
		Assert.True (Child (level, "Slot1").GetComponent<BoxCollider> ().enabled);
		Drag (Child (level, "Piece1"), At (Child (level, "Slot1")));
		Assert.False (Child (level, "Slot1").GetComponent<BoxCollider> ().enabled);
		Assert.Equal ("", PlayerPrefs.GetString ("LevelSevenDone"));
	}
}
