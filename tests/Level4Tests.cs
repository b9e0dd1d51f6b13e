/*
 * Builds level 4 and plays it from the map's stage-4 button. The powder has four burn targets, the
 * shower and dryer sit on child tips, and the crown tool, once unlocked, opens a separate crown
 * dirt window with a spray and a towel; the shoe tool comes from Level2Tests. Open saves level
 * three as done and adds the window and minigame popup. The full run goes powder, shower, dryer,
 * crown window and shoes. The other test opens the window directly and checks it reports to the
 * level only after both cleanings, in either order.
 */
using UnityEngine;
using Xunit;

/// <summary>J7: level 4 with the crown dirt window, from the map's stage-4 button.</summary>
public class Level4Tests : GameTest
{
	static Level4Scene Prefab ()
	{
		Level4Scene level = global::Boot.Prefab<Level4Scene> (GameManager.GameState.Level4);
		GameObject root = level.gameObject;
		root.tag = "Level4";
		GameObject grid = level.toolsGrid = Make ("ToolsGrid", root, 0f, 0f, typeof(TweenPosition));
		level.faceExpression = Make ("Face", root, -1000f, 0f, typeof(UISprite));

		// Six TweenPositions, of which Targets sets 1 to 4 to the burns.
		level.powderTool = Tool ("Powder", grid, -400f, -300f, null, "", "", 6);
		PowderBottleController powder = ChildTool<PowderBottleController> (level.powderTool, "PowderBottlePressed", "PowderBottleReleased");
		// Four burns at x -600, -540, -480 and -420, y 300.
		GameObject[] burns = Targets (root, level.powderTool, -600f, 300f, 4, typeof(BoxCollider), typeof(UISprite), typeof(TweenAlpha));
		powder.colNameOne = burns [0];
		powder.colNameTwo = burns [1];
		powder.colNameThree = burns [2];
		powder.colNameFour = burns [3];
		Fill (powder).faceExpression = level.faceExpression;

		level.showerTool = Tool ("Shower", grid, -200f, -300f, null, "", "");
		LevelFourShowerController shower = ChildTool<LevelFourShowerController> (level.showerTool, "ShowerPressed", "ShowerReleased");
		shower.colName = Make ("Mud", root, -200f, 300f, typeof(UITexture), typeof(BoxCollider));
		shower.decValueFO = 0.05f;
		Fill (shower).faceExpression = level.faceExpression;

		level.dryerTool = Tool ("Dryer", grid, 0f, -300f, null, "", "");
		LevelFourDryerController dryer = ChildTool<LevelFourDryerController> (level.dryerTool, "DryerPressed", "DryerReleased");
		dryer.hairs = Make ("Hairs", root, 0f, 300f, typeof(UISprite), typeof(BoxCollider), typeof(TweenRotation));
		// The hairs get a 100 by 100 box so a drop at their position falls inside it.
		dryer.hairs.GetComponent<BoxCollider> ().size = new Vector3 (100f, 100f, 1f);
		dryer.decValueFO = 0.05f;
		Fill (dryer).faceExpression = level.faceExpression;

		level.crownTool = Tool ("Crown", grid, 200f, -300f, null, "CrownPressed", "CrownReleased");
		level.crownTool.AddComponent<LockUnlockItems> ();
		CrownDirtController crown = level.crownTool.AddComponent<CrownDirtController> ();
		crown.colName = Make ("Head", root, 200f, 300f, typeof(BoxCollider));
		Fill (crown);

		level.shoeTool = Level2Tests.ShoeTool (root, grid);
		level.shoeGrid = level.shoeTool.GetComponent<ShoesGridController> ().shoesGrid;
		level.shoesList = new GameObject[] { Level2Tests.Item ("JadeShoe", root, 200f), Level2Tests.Item ("PearlShoe", root, 300f) };
		// The crown tool is this level's minigame-locked item, unlocked by "01_crown".
		level.minigameItem = new GameObject[] { level.crownTool };
		// The level's crown starts hidden so the cleaned crown can be seen turning it on.
		FillLevel (level).crown.SetActive (false);
		return level;
	}

	/// <summary>The crown dirt window, apart from the level: a spray and a towel, each with its dirt above it.</summary>
	static CrownDirtWindow Window ()
	{
		CrownDirtWindow window = MenuTests.Popup<CrownDirtWindow> (GameManager.GameState.CrownDirtWindow);
		GameObject root = window.gameObject;
		// The window sits at y 3000 so its tools and dirt never overlap the level's.
		root.transform.localPosition = new Vector3 (0f, 3000f, 0f);
		CrownSprayController spray = Tool ("Spray", root, 0f, 0f, null, "SprayPressed", "SprayReleased").AddComponent<CrownSprayController> ();
		spray.colName = Make ("SprayDirt", root, 0f, 200f, typeof(UITexture), typeof(BoxCollider));
		spray.decValue = 0.05f;
		spray.objToNotify = root;
		Fill (spray);
		CrownTowelController towel = Tool ("Towel", root, 300f, 0f, null, "TowelPressed", "TowelReleased").AddComponent<CrownTowelController> ();
		towel.colName = Make ("TowelDirt", root, 300f, 200f, typeof(UISprite), typeof(BoxCollider));
		// The spray's dirt is a texture and the towel's a sprite, so only the towel sets isSprite;
		// both report to the window root.
		towel.isSprite = true;
		towel.decValue = 0.05f;
		towel.objToNotify = root;
		Fill (towel);
		return window;
	}

	Level4Scene Open ()
	{
		PlayerPrefs.SetString ("LevelThreeDone", "True");
		return OpenLevel<Level4Scene> ("LevelFourClicked", Prefab (), Window (), MenuTests.Popup<MiniGamePopUp> (GameManager.GameState.MinigamePopUp));
	}

	/// <summary>
	/// Drags a window tool by name onto its dirt and holds it 0.5 s, long enough to clean it.
	/// </summary>
	static void Clean (CrownDirtWindow window, string tool, string dirt)
	{
		Drag (Child (window, tool), At (Child (window, dirt)), 0.5f);
	}

	[Fact]
	public void J7_PowderShowerDryerCrownAndShoesFinishTheLevel ()
	{
		Level4Scene level = Open ();
		// Each burn takes a drag to Hit index i and 7.1 s before the next.
		for (int i = 1; i <= 4; i++) {
			Drag (level.powderTool, Hit (level.powderTool, i));
			Host.Run (7.1f);
		}
		Assert.True (level.powderTick.activeSelf);
		Assert.True (level.showerTool.collider.enabled);

		LevelFourShowerController shower = level.showerTool.GetComponentsInChildren<LevelFourShowerController> () [0];
		Drag (level.showerTool, At (shower.colName), 0.5f);
		Assert.True (level.showerTick.activeSelf);
		LevelFourDryerController dryer = level.dryerTool.GetComponentsInChildren<LevelFourDryerController> () [0];
		// A drag with the default 0.1 s hold leaves the hairs' alpha unchanged even a second
		// later; only the 0.5 s hold that follows ticks the dryer.
		Drag (level.dryerTool, At (dryer.hairs));
		float alpha = dryer.hairs.GetComponent<UISprite> ().alpha;
		Host.Run (1f);
		Assert.Equal (alpha, dryer.hairs.GetComponent<UISprite> ().alpha);
		Drag (level.dryerTool, At (dryer.hairs), 0.5f);
		Assert.True (level.dryerTick.activeSelf);

		GameObject head = level.crownTool.GetComponent<CrownDirtController> ().colName;
		Drag (level.crownTool, At (head));
		Assert.Equal (GameManager.GameState.MinigamePopUp, menus.NavigationStackPeek ());
		// The first crown drop opens the minigame popup with index 3; after unlocking, the next
		// drop pushes the crown dirt window on the following Step.
		Assert.Equal (3, Singleton<GameManager>.Instance.minigameLevelIndex);
		menus.PopMenu ();
		PlayerPrefs.SetString ("01_crown", "True");
		Host.Run (1.1f);
		Drag (level.crownTool, At (head));
		Host.Step ();
		Assert.Equal (GameManager.GameState.CrownDirtWindow, menus.NavigationStackPeek ());
		CrownDirtWindow window = Find<CrownDirtWindow> ();
		Clean (window, "Spray", "SprayDirt");
		Clean (window, "Towel", "TowelDirt");
		// With both dirts cleaned, 2.1 s lets the window close and report, showing the tick and
		// the level's crown.
		Host.Run (2.1f);
		Assert.Equal (GameManager.GameState.Level4, menus.NavigationStackPeek ());
		Assert.True (level.crownTick.activeSelf);
		Assert.True (level.crown.activeSelf);

		Drag (level.shoeTool, At (level.shoeTool.GetComponent<ShoesGridController> ().colName));
		// Choosing the second shoe finishes the level and saves LevelFourDone.
		level.ShoeItemClicked (level.shoesList [1]);
		Assert.Equal ("Level4/Shoes/PearlShoe", level.shoeSp.GetComponent<UITexture> ().mainTexture.name);
		Assert.Equal ("True", PlayerPrefs.GetString ("LevelFourDone"));
		Assert.True (level.doneBtn.activeSelf);
	}

	[Fact]
	public void J7_TheCrownWindowReportsOnlyWhenBothTasksAreDoneInEitherOrder ()
	{
		Level4Scene level = Open ();
		// Pushing the window directly skips the crown tool; only the towel is cleaned before the
		// cross closes it, so nothing is reported.
		menus.PushMenu (GameManager.GameState.CrownDirtWindow);
		Host.Step ();
		Clean (Find<CrownDirtWindow> (), "Towel", "TowelDirt");
		Find<CrownDirtWindow> ().CrossBtnCallback ();
		Host.Run (1.1f);
		Assert.Equal (GameManager.GameState.Level4, menus.NavigationStackPeek ());
		Assert.False (level.crownTick.activeSelf);

		menus.PushMenu (GameManager.GameState.CrownDirtWindow);
		Host.Step ();
		// Reopened, the window reports once both are cleaned, here towel first and spray second.
		Clean (Find<CrownDirtWindow> (), "Towel", "TowelDirt");
		Clean (Find<CrownDirtWindow> (), "Spray", "SprayDirt");
		Host.Run (2.1f);
		Assert.True (level.crownTick.activeSelf);
	}
}
