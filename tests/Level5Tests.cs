/*
 * Builds a level-5 scene and its two cart popups by hand, wiring each tool to the object it must
 * be dragged onto, then drives them with drags and simulated time. Prefab, GlassWindow and
 * WheelWindow are all built fresh by Open, which hands them to OpenLevel together with a store
 * popup, so each of the three tests starts from a newly opened level. The paid test works through
 * shower, towel, window, wheel and paint in that order. The window and wheel steps each push a
 * popup, and the test finishes that popup and waits before going on. The other tests cover the
 * unpaid parental gate and a wheel popup closed early.
 */
using UnityEngine;
using Xunit;

/// <summary>J8: level 5 with the cart glass and cart wheel windows, from the map's stage-5 button.</summary>
public class Level5Tests : GameTest
{
	/// <summary>
	/// Lays out the level's tool row: five tools at y -300, 200 apart from x -400 to 400 on a
	/// tweening grid, each with its target at the same x but y 300, so every drag goes straight up.
	/// </summary>
	static Level5Scene Prefab ()
	{
		Level5Scene level = global::Boot.Prefab<Level5Scene> (GameManager.GameState.Level5);
		GameObject root = level.gameObject;
		root.tag = "Level5";
		GameObject grid = level.toolsGrid = Make ("ToolsGrid", root, 0f, 0f, typeof(TweenPosition));

		level.showerTool = Tool ("Shower", grid, -400f, -300f, null, "", "");
		// The shower and paint tools pass empty messages to Tool and carry their controller on a
		// child that holds the pressed and released messages instead; the towel, window and wheel
		// controllers sit on the tool itself.
		CartShowerController shower = ChildTool<CartShowerController> (level.showerTool, "ShowerPressed", "ShowerReleased");
		// The mud, dust and roof targets get a texture as well as a collider; the frame and axle
		// targets get a collider only.
		shower.colName = Make ("Mud", root, -400f, 300f, typeof(UITexture), typeof(BoxCollider));
		Fill (shower);

		level.towelTool = Tool ("Towel", grid, -200f, -300f, null, "TowelPressed", "TowelReleased");
		CartTowelController towel = level.towelTool.AddComponent<CartTowelController> ();
		towel.colName = Make ("Dust", root, -200f, 300f, typeof(UITexture), typeof(BoxCollider));
		// decValue here and FIvalue on the paint tool are both 0.05; the paid test holds these
		// drags for 0.5 to 0.6 seconds before it expects their ticks.
		towel.decValue = 0.05f;
		towel.objToNotify = root;
		Fill (towel);

		level.windowTool = Tool ("Window", grid, 0f, -300f, null, "WindowPressed", "WindowReleased");
		// Fill returns the controller, so its target can be set in the same statement.
		Fill (level.windowTool.AddComponent<CrackWindowController> ()).colName = Make ("Frame", root, 0f, 300f, typeof(BoxCollider));
		level.wheelTool = Tool ("Wheel", grid, 200f, -300f, null, "WheelPressed", "WheelReleased");
		Fill (level.wheelTool.AddComponent<WheelWindowController> ()).colName = Make ("Axle", root, 200f, 300f, typeof(BoxCollider));

		level.paintTool = Tool ("Paint", grid, 400f, -300f, null, "", "");
		level.paintTool.AddComponent<TweenAlpha> ().enabled = false;
		PaintBrushController paint = ChildTool<PaintBrushController> (level.paintTool, "PaintBrushPressed", "PaintBrushReleased");
		// The roof is both the paint target and the level's cartRoof, whose texture colour the
		// paid test reads after a colour is picked.
		paint.colName = level.cartRoof = Make ("Roof", root, 400f, 300f, typeof(UITexture), typeof(BoxCollider));
		paint.FIvalue = 0.05f;
		Fill (paint);

		// The single colour item is named 1 and placed far below the screen; clicking it in the
		// paid test turns the roof red, the second entry here.
		level.colors = new Color[] { Color.white, Color.red };
		level.minigameItem = new GameObject[] { Make ("1", root, 0f, -2000f, typeof(LockUnlockItems)) };
		FillLevel (level);
		// Hidden after FillLevel so the tests can tell whether the wheel popup was finished: only
		// then does it show.
		level.repairedWheel.SetActive (false);
		return level;
	}

	/// <summary>A window apart from the level, with count tools of the window's press and release messages, each with its slot above it.</summary>
	static GameObject[] WindowTools (BaseMenu window, string name, int count, int tweens)
	{
		// Moved to y 3000, away from the level's own tools and targets, which lie between y -300
		// and 300.
		window.transform.localPosition = new Vector3 (0f, 3000f, 0f);
		GameObject[] tools = new GameObject[count];
		for (int i = 0; i < count; i++)
			tools [i] = Tool (name + i, window.gameObject, 100f * i, 0f, window.gameObject, "ToolPressed", "ToolReleased", tweens);
		return tools;
	}

	/// <summary>
	/// Builds the glass popup: pieces Glass0 to Glass4 along y 0, and 200 above each a slot whose
	/// colName names that piece and which reports to the window; the finished picture starts
	/// hidden.
	/// </summary>
	static CartClassWindow GlassWindow ()
	{
		CartClassWindow window = MenuTests.Popup<CartClassWindow> (GameManager.GameState.CartGlassWindow);
		window.correctWindow.SetActive (false);
		foreach (GameObject piece in WindowTools (window, "Glass", 5, 1)) {
			BrokenGlassWindowPuzzle slot = Make ("Slot" + piece.name, window.gameObject, piece.transform.localPosition.x, 200f, typeof(BoxCollider), typeof(BrokenGlassWindowPuzzle)).GetComponent<BrokenGlassWindowPuzzle> ();
			slot.colName = piece.name;
			slot.objToNotify = window.gameObject;
			Fill (slot);
		}
		return window;
	}

	/// <summary>The wheel window: a nail puller whose moves reach four nails, and a towel for the wheel's dirt.</summary>
	static CartWheelWindow WheelWindow ()
	{
		CartWheelWindow window = MenuTests.Popup<CartWheelWindow> (GameManager.GameState.CartWheelWindow);
		// With a count of 1 the only tool is index 0, named Puller0, the name the paid test drags.
		GameObject puller = WindowTools (window, "Puller", 1, 5) [0];
		NailPullerController nails = Make ("Claw", puller, 0f, 0f, typeof(BoxCollider), typeof(NailPullerController)).GetComponent<NailPullerController> ();
		nails.colNames = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			nails.colNames [i] = Make ("nail" + (i + 1), window.gameObject, 100f * i, 300f, typeof(BoxCollider), typeof(UISprite), typeof(TweenPosition), typeof(TweenScale));
			// Tween i is aimed at nail i+1, so for example tween 2 ends at nail3's position (200,
			// 300).
			puller.GetComponents<TweenPosition> () [i].to = nails.colNames [i].transform.localPosition;
		}
		// pos records the puller's position before any tween moves it.
		nails.pos = puller.transform.localPosition;
		nails.objToNotify = window.gameObject;
		CartWheelTowelController towel = Tool ("WheelTowel", window.gameObject, 500f, 0f, null, "TowelPressed", "TowelReleased").AddComponent<CartWheelTowelController> ();
		window.towel = towel.gameObject;
		// The towel starts with its collider off, and the paid test expects a first drag to leave
		// the dirt untouched.
		window.towel.collider.enabled = false;
		towel.colName = Make ("WheelDirt", window.gameObject, 500f, 300f, typeof(UISprite), typeof(BoxCollider));
		towel.colName.tag = "WheelDirt";
		towel.decValue = 0.05f;
		towel.objToNotify = window.gameObject;
		Fill (towel);
		return window;
	}

	/// <summary>
	/// Opened through the map's LevelFiveClicked, with both cart popups and the store among the
	/// menus available to it.
	/// </summary>
	Level5Scene Open ()
	{
		return OpenLevel<Level5Scene> ("LevelFiveClicked", Prefab (), GlassWindow (), WheelWindow (), MenuTests.Popup<Store> (GameManager.GameState.Store));
	}

	[Fact]
	public void J8_ThePaidLevelRunsShowerTowelWindowWheelAndPaint ()
	{
		// Marked paid before opening, so the level runs its tools instead of the slide-in gate
		// seen in the unpaid test.
		Unibiller.MarkPaidForTest (InAppPurchaseX.SKU_PURCHASE_LEVELS);
		Level5Scene level = Open ();
		Assert.Contains ("Sounds/LevelFiveToolsUse0", Host.Played);
		// The shower's target is read from its child controller, because ChildTool put the
		// controller there rather than on the tool.
		Drag (level.showerTool, At (level.showerTool.GetComponentsInChildren<CartShowerController> () [0].colName), 4.1f);
		Assert.True (level.showerTick.activeSelf);
		Drag (level.towelTool, At (level.towelTool.GetComponent<CartTowelController> ().colName), 0.5f);
		Assert.True (level.towelTick.activeSelf);

		Drag (level.windowTool, At (level.windowTool.GetComponent<CrackWindowController> ().colName));
		// Dragging the window tool onto its frame pushes the glass popup rather than ticking the
		// step at once.
		Assert.Equal (GameManager.GameState.CartGlassWindow, menus.NavigationStackPeek ());
		CartClassWindow glass = Find<CartClassWindow> ();
		// All five pieces go onto their own slots before the finished picture is expected; the 2.1
		// seconds after that are waited before the level's tick and hidden crack are checked.
		for (int i = 0; i < 5; i++)
			Drag (Child (glass, "Glass" + i), At (Child (glass, "SlotGlass" + i)), 0.6f);
		Assert.True (glass.correctWindow.activeSelf);
		Host.Run (2.1f);
		Assert.True (level.windowTick.activeSelf);
		Assert.False (level.glassWindowCrack.activeSelf);

		Drag (level.wheelTool, At (level.wheelTool.GetComponent<WheelWindowController> ().colName));
		CartWheelWindow wheel = Find<CartWheelWindow> ();
		Drag (wheel.towel, At (Child (wheel, "WheelDirt")), 0.5f);
		// After the first towel drag the dirt is still at full alpha 1; the same drag is repeated
		// once 2 seconds have passed.
		Assert.Equal (1f, Child (wheel, "WheelDirt").GetComponent<UISprite> ().alpha);
		Host.Run (2f);
		Drag (wheel.towel, At (Child (wheel, "WheelDirt")), 0.5f);
		// Nails are pulled in order, nail1 to nail4, with 2.3 seconds after each pull, and then
		// the last nail's sprite name is checked.
		for (int i = 0; i < 4; i++) {
			Drag (Child (wheel, "Puller0"), At (Child (wheel, "nail" + (i + 1))));
			Host.Run (2.3f);
		}
		Assert.Equal ("nail", Child (wheel, "nail4").GetComponent<UISprite> ().spriteName);
		Host.Run (2.1f);
		// 2.1 more seconds bring the stack back to Level5, with the wheel ticked and the repaired
		// wheel shown.
		Assert.Equal (GameManager.GameState.Level5, menus.NavigationStackPeek ());
		Assert.True (level.wheelTick.activeSelf);
		Assert.True (level.repairedWheel.activeSelf);

		level.ColorItemClicked (level.minigameItem [0]);
		Assert.Equal (Color.red.r, level.cartRoof.GetComponent<UITexture> ().color.r);
		Assert.Equal (0f, level.cartRoof.GetComponent<UITexture> ().color.g);
		Drag (level.paintTool, At (level.cartRoof), 0.6f);
		Assert.True (level.paintTick.activeSelf);
		// Paint is the last of the five steps here; finishing it saves LevelFiveDone as the string
		// True and shows the done button.
		Assert.Equal ("True", PlayerPrefs.GetString ("LevelFiveDone"));
		Assert.True (level.doneBtn.activeSelf);
	}

	[Fact]
	public void J8_UnpaidTheGateSlidesInAndTheStoresCloseLeavesTheLevel ()
	{
		// Without the paid mark the gate's slide tween is off at first and is on within 0.5
		// seconds.
		Level5Scene level = Open ();
		Assert.False (level.NuttyParentalGate.GetComponent<TweenPosition> ().enabled);
		Host.Run (0.5f);
		Assert.True (level.NuttyParentalGate.GetComponent<TweenPosition> ().enabled);
		menus.PushMenu (GameManager.GameState.Store);
		Host.Step ();
		// Closing the store on an unpaid level ends on the map after 1.1 seconds, not back in the
		// level.
		Find<Store> ().StoreCrossButtonClicked ();
		Host.Run (1.1f);
		Assert.Equal (GameManager.GameState.MapScene, menus.NavigationStackPeek ());
	}

	[Fact]
	public void J8_ACartWindowClosedEarlyRepairsNothing ()
	{
		Unibiller.MarkPaidForTest (InAppPurchaseX.SKU_PURCHASE_LEVELS);
		Level5Scene level = Open ();
		// The wheel popup is pushed directly instead of through a wheel drag, and its cross closes
		// it before any nail is pulled.
		menus.PushMenu (GameManager.GameState.CartWheelWindow);
		Host.Step ();
		Find<CartWheelWindow> ().CrossBtnCallback ();
		Host.Run (1.1f);
		Assert.Equal (GameManager.GameState.Level5, menus.NavigationStackPeek ());
		Assert.False (level.wheelTick.activeSelf);
		Assert.False (level.repairedWheel.activeSelf);
	}
}
