/*
 * Builds level 2 with brush, crown, towel, dress and shoe tools and plays it from the map's
 * stage-2 button. The crown puzzle window, the minigame popup and the store are built as separate
 * menus and pushed by the level when needed. Item, DressTool and ShoeTool are public because
 * levels 3 and 4 build the same pieces. Open saves level one as done first. The theory runs the
 * full level twice, with the towel's dirt as a sprite and as a texture; the other test closes the
 * crown window by its cross.
 */
using UnityEngine;
using Xunit;

/// <summary>J5: level 2 with the crown puzzle window, from the map's stage-2 button.</summary>
public class Level2Tests : GameTest
{
	/// <summary>An item of a dress or shoe grid; the first of each grid has a saved lock entry.</summary>
	public static GameObject Item (string name, GameObject root, float x)
	{
		// Items sit at y -2000, away from the tools and targets, each with its own
		// LockUnlockItems; clicking the first one of a grid opens the store.
		return Make (name, root, x, -2000f, typeof(UISprite), typeof(LockUnlockItems));
	}

	/// <summary>The dress tool of levels 2 and 3: dropped on the body it slides the dress grid in.</summary>
	public static GameObject DressTool (GameObject root, GameObject grid)
	{
		// One TweenPosition only: the dress tool has no Targets, and the tests drop it straight
		// onto the body's position.
		GameObject tool = Tool ("Dress", grid, 200f, -300f, null, "DressesPressed", "DressesReleased");
		tool.AddComponent<LockUnlockItems> ();
		DressGridController dress = tool.AddComponent<DressGridController> ();
		// Both collision fields name the same body object, so one drop satisfies either.
		dress.colNameOne = dress.colNameTwo = Make ("Body", root, 200f, 300f, typeof(BoxCollider));
		// The grid waits at y -2000; a good drop enables its TweenPosition, which the tests check.
		dress.dressGrid = Make ("DressGrid", root, 0f, -2000f, typeof(TweenPosition));
		dress.toolsGrid = grid;
		Fill (dress);
		return tool;
	}

	/// <summary>The shoe tool of levels 2 to 4: dropped on the feet it slides the shoe grid in.</summary>
	public static GameObject ShoeTool (GameObject root, GameObject grid)
	{
		GameObject tool = Tool ("Shoe", grid, 400f, -300f, null, "ShoesPressed", "ShoesReleased");
		tool.AddComponent<LockUnlockItems> ();
		ShoesGridController shoe = tool.AddComponent<ShoesGridController> ();
		shoe.colName = Make ("Feet", root, 400f, 300f, typeof(BoxCollider));
		shoe.shoesGrid = Make ("ShoeGrid", root, 0f, -2500f, typeof(TweenPosition));
		shoe.toolsGrid = grid;
		Fill (shoe);
		return tool;
	}

	static Level2Scene Prefab (bool textureDirt)
	{
		Level2Scene level = global::Boot.Prefab<Level2Scene> (GameManager.GameState.Level2);
		GameObject root = level.gameObject;
		root.tag = "Level2";
		GameObject grid = level.toolsGrid = Make ("ToolsGrid", root, 0f, 0f, typeof(TweenPosition));
		level.faceExpression = Make ("Face", root, -1000f, 0f, typeof(UISprite));

		level.hairBrushTool = Tool ("HairBrush", grid, -400f, -300f, null, "BrushPressed", "BrushReleased", 2);
		BrushController brush = level.hairBrushTool.AddComponent<BrushController> ();
		brush.colName = Targets (root, level.hairBrushTool, -400f, 300f, 1, typeof(BoxCollider), typeof(UISprite)) [0];
		// The test expects the brush's target alpha at or below 0 after the 0.6 s hold
		// PushCrownWindow gives it, with devValue set to 0.05.
		brush.devValue = 0.05f;
		Fill (brush).faceExpression = level.faceExpression;

		level.crownTool = Tool ("Crown", grid, -200f, -300f, null, "CrownPressed", "CrownReleased", 2);
		CrownController crown = level.crownTool.AddComponent<CrownController> ();
		crown.colName = Targets (root, level.crownTool, -200f, 300f, 1, typeof(BoxCollider)) [0];
		Fill (crown).faceExpression = level.faceExpression;

		level.towelTool = Tool ("Towel", grid, 0f, -300f, null, "TowelPressed", "TowelReleased", 2);
		level.towelTool.AddComponent<LockUnlockItems> ();
		TowelController towel = level.towelTool.AddComponent<TowelController> ();
		// textureDirt picks a UITexture or a UISprite for the dirt, and isTexture below must agree
		// with that choice.
		towel.colName = Targets (root, level.towelTool, 0f, 300f, 1, typeof(BoxCollider), textureDirt ? typeof(UITexture) : typeof(UISprite)) [0];
		towel.isTexture = textureDirt;
		towel.decValue = 0.05f;
		// The towel reports to the level root.
		towel.objToNotify = root;
		Fill (towel).faceExpression = level.faceExpression;

		level.dressTool = DressTool (root, grid);
		level.dressGrid = level.dressTool.GetComponent<DressGridController> ().dressGrid;
		level.shoeTool = ShoeTool (root, grid);
		level.shoeGrid = level.shoeTool.GetComponent<ShoesGridController> ().shoesGrid;
		level.dressesList = new GameObject[] { Item ("PinkDress", root, 0f), Item ("BlueDress", root, 100f) };
		level.shoesList = new GameObject[] { Item ("RedShoe", root, 200f), Item ("GoldShoe", root, 300f) };
		// The towel is this level's minigame-locked item; the test unlocks it with "01_towel".
		level.minigameItem = new GameObject[] { level.towelTool };
		// The level's correct crown starts hidden so the finished puzzle can be seen turning it
		// on.
		FillLevel (level).correctCrown.SetActive (false);
		return level;
	}

	/// <summary>The crown puzzle window, apart from the level: six pieces, each with its slot above it.</summary>
	static CrownPuzzleWindow Window ()
	{
		CrownPuzzleWindow window = MenuTests.Popup<CrownPuzzleWindow> (GameManager.GameState.CrownPuzzleWindow);
		GameObject root = window.gameObject;
		// The window sits at y 3000 so its pieces and slots never overlap the level's tools and
		// targets.
		root.transform.localPosition = new Vector3 (0f, 3000f, 0f);
		window.correctCrown.SetActive (false);
		for (int i = 0; i < 6; i++) {
			// Piece i is a tool at (100i, 0) whose messages go to the window root; its slot sits
			// at (100i, 200) right above it.
			GameObject piece = Tool ("Piece" + i, root, 100f * i, 0f, root, "CrownPiecePressed", "CrownPieceReleased");
			CrownPuzzle slot = Make ("Slot" + i, root, 100f * i, 200f, typeof(BoxCollider), typeof(CrownPuzzle)).GetComponent<CrownPuzzle> ();
			// A slot accepts the piece whose name matches colName, and pos keeps the slot's local
			// position.
			slot.colName = piece.name;
			slot.objToNotify = root;
			slot.pos = slot.transform.localPosition;
			Fill (slot);
		}
		return window;
	}

	Level2Scene Open (bool textureDirt = false)
	{
		// Marks level one done before the map's stage-2 button is pressed.
		PlayerPrefs.SetString ("LevelOneDone", "True");
		return OpenLevel<Level2Scene> ("LevelTwoClicked", Prefab (textureDirt), Window (), MenuTests.Popup<MiniGamePopUp> (GameManager.GameState.MinigamePopUp),
			MenuTests.Popup<Store> (GameManager.GameState.Store));
	}

	static void PushCrownWindow (Level2Scene level)
	{
		// The brush is held 0.6 s to clear its target; the crown drop then pushes the puzzle
		// window, which appears after one Step.
		Drag (level.hairBrushTool, Hit (level.hairBrushTool, 1), 0.6f);
		Drag (level.crownTool, Hit (level.crownTool, 1));
		Host.Step ();
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void J5_BrushCrownTowelDressAndShoeFinishTheLevel (bool textureDirt)
	{
		Level2Scene level = Open (textureDirt);
		PushCrownWindow (level);
		Assert.True (level.hairBrushTick.activeSelf);
		Assert.True (level.hairBrushTool.GetComponent<BrushController> ().colName.GetComponent<UISprite> ().alpha <= 0f);
		Assert.Equal (GameManager.GameState.CrownPuzzleWindow, menus.NavigationStackPeek ());
		CrownPuzzleWindow window = Find<CrownPuzzleWindow> ();
		for (int i = 0; i < 6; i++) {
			GameObject piece = Child (window, "Piece" + i);
			Drag (piece, At (Child (window, "Slot" + i)));
			Host.Run (0.6f);
			// A piece dropped on its slot ends at the slot's y of 200 within 0.6 s.
			Assert.Equal (200f, piece.transform.localPosition.y);
		}
		Assert.True (window.correctCrown.activeSelf);
		// Once all six pieces are in, 2.1 s lets the window show the crown, close and report back
		// to the level.
		Host.Run (2.1f);
		Assert.Equal (GameManager.GameState.Level2, menus.NavigationStackPeek ());
		Assert.True (level.crownTick.activeSelf);
		Assert.True (level.correctCrown.activeSelf);

		// The first towel drop opens the minigame popup with index 1; after the unlock key is
		// saved and 1.1 s passes, a 0.6 s hold finishes the towel.
		Drag (level.towelTool, Hit (level.towelTool, 1));
		Assert.Equal (GameManager.GameState.MinigamePopUp, menus.NavigationStackPeek ());
		Assert.Equal (1, Singleton<GameManager>.Instance.minigameLevelIndex);
		menus.PopMenu ();
		PlayerPrefs.SetString ("01_towel", "True");
		Host.Run (1.1f);
		Drag (level.towelTool, Hit (level.towelTool, 1), 0.6f);
		Assert.True (level.towelTick.activeSelf);

		Drag (level.dressTool, At (level.dressTool.GetComponent<DressGridController> ().colNameOne));
		Assert.True (level.dressGrid.GetComponent<TweenPosition> ().enabled);
		// The first dress is locked and opens the store; after closing it the second dress is
		// applied and ticks the step.
		level.DressItemClicked (level.dressesList [0]);
		Assert.Equal (GameManager.GameState.Store, menus.NavigationStackPeek ());
		Find<Store> ().StoreCrossButtonClicked ();
		Host.Run (1.1f);
		Assert.Equal (GameManager.GameState.Level2, menus.NavigationStackPeek ());
		level.DressItemClicked (level.dressesList [1]);
		Assert.Equal ("Level2/Dresses/BlueDress", level.dressSp.GetComponent<UITexture> ().mainTexture.name);
		Assert.True (level.dressTick.activeSelf);

		Drag (level.shoeTool, At (level.shoeTool.GetComponent<ShoesGridController> ().colName));
		Assert.True (level.shoeGrid.GetComponent<TweenPosition> ().enabled);
		// Choosing the second shoe finishes the level and saves LevelTwoDone.
		level.ShoeItemClicked (level.shoesList [1]);
		Assert.Equal ("Level2/Shoes/GoldShoe", level.shoeSp.GetComponent<UITexture> ().mainTexture.name);
		Assert.Equal ("True", PlayerPrefs.GetString ("LevelTwoDone"));
		Assert.True (level.doneBtn.activeSelf);
	}

	[Fact]
	public void J5_TheCrownWindowClosedByItsCrossReportsNothing ()
	{
		Level2Scene level = Open ();
		PushCrownWindow (level);
		// Closing by the cross returns to the level without a tick, so the towel stays disabled.
		Find<CrownPuzzleWindow> ().CrossBtnCallback ();
		Host.Run (1.1f);
		Assert.Equal (GameManager.GameState.Level2, menus.NavigationStackPeek ());
		Assert.False (level.crownTick.activeSelf);
		Assert.False (level.towelTool.collider.enabled);
	}
}
