/*
 * Builds level 3 and plays it from the map's stage-3 button. The pump is a tool with six animation
 * frames and an on button; the shower and dryer sit on child tips and share one water-drops
 * object, and the dress and shoe tools come from Level2Tests. Open saves level two as done, opens
 * the level, drops the pump on the belly and waits 1 s, so both tests start with the pump
 * animation up. The full run goes pump, shower, dryer, the minigame-locked dress and shoes; the
 * other test releases the shower too early.
 */
using UnityEngine;
using Xunit;

/// <summary>J6: level 3, from the map's stage-3 button.</summary>
public class Level3Tests : GameTest
{
	static Level3Scene Prefab ()
	{
		Level3Scene level = global::Boot.Prefab<Level3Scene> (GameManager.GameState.Level3);
		GameObject root = level.gameObject;
		root.tag = "Level3";
		GameObject grid = level.toolsGrid = Make ("ToolsGrid", root, 0f, 0f, typeof(TweenPosition));
		level.faceExpression = Make ("Face", root, -1000f, 0f, typeof(UISprite));
		level.character = Make ("Character", root, -1000f, 300f);
		// characterPos keeps the character's starting local position.
		level.characterPos = level.character.transform.localPosition;

		level.vaccumPumpTool = Tool ("Pump", grid, -400f, -300f, null, "", "", 2);
		VaccumPumpController pump = level.vaccumPumpTool.AddComponent<VaccumPumpController> ();
		// The belly target is a child of the character, at its place.
		pump.colName = Make ("Belly", level.character, 0f, 0f, typeof(BoxCollider));
		pump.character = level.character;
		// The pump animation starts hidden; the drop in Open is what shows it, while the character
		// is hidden.
		Fill (pump).vaccumPumpAnim.SetActive (false);
		level.pumpAnimFrames = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			level.pumpAnimFrames [i] = Make ("Frame" + i, root, -3000f, 200f * i);
			// Only the first of the six frames starts active.
			level.pumpAnimFrames [i].SetActive (i == 0);
		}
		// The on button is never pressed as a tool; the tests call VaccumOnBtnCallback directly.
		level.vaccumBtn = Tool ("VaccumBtn", root, -3000f, -500f, null, "", "");

		level.showerTool = Tool ("Shower", grid, -200f, -300f, null, "", "");
		ShowerController shower = ChildTool<ShowerController> (level.showerTool, "ShowerPressed", "ShowerReleased");
		// The two mud sprites are both the shower's targets and the level's own hairMud and
		// dressMud fields.
		shower.colName1 = level.hairMud = Make ("HairMud", root, -200f, 300f, typeof(UISprite), typeof(BoxCollider));
		shower.colName2 = level.dressMud = Make ("DressMud", root, -200f, 400f, typeof(UISprite), typeof(BoxCollider));
		shower.waterDrops = Make ("WaterDrops", root, 0f, 300f, typeof(UITexture), typeof(BoxCollider), typeof(TweenRotation));
		// The drops start fully transparent; the dryer gets the same object below.
		shower.waterDrops.GetComponent<UITexture> ().alpha = 0f;
		shower.decValueFO = shower.decValueFI = 0.05f;
		Fill (shower).faceExpression = level.faceExpression;

		level.dryerTool = Tool ("Dryer", grid, 0f, -300f, null, "", "");
		DryerController dryer = ChildTool<DryerController> (level.dryerTool, "DryerPressed", "DryerReleased");
		dryer.waterDrops = shower.waterDrops;
		Fill (dryer).faceExpression = level.faceExpression;
		// The level's hairs and dress are the very objects Fill gave the dryer, so both scripts
		// see the same ones.
		level.hairs = dryer.hairs;
		level.dress = dryer.dress;

		level.dressTool = Level2Tests.DressTool (root, grid);
		level.dressGrid = level.dressTool.GetComponent<DressGridController> ().dressGrid;
		level.shoeTool = Level2Tests.ShoeTool (root, grid);
		level.shoeGrid = level.shoeTool.GetComponent<ShoesGridController> ().shoesGrid;
		level.dressesList = new GameObject[] { Level2Tests.Item ("SilkDress", root, 0f), Level2Tests.Item ("LaceDress", root, 100f) };
		level.shoesList = new GameObject[] { Level2Tests.Item ("RubyShoe", root, 200f), Level2Tests.Item ("GlassShoe", root, 300f) };
		// The dress tool is this level's minigame-locked item, unlocked by "01_dress".
		level.minigameItem = new GameObject[] { level.dressTool };
		return FillLevel (level);
	}

	Level3Scene Open ()
	{
		PlayerPrefs.SetString ("LevelTwoDone", "True");
		Level3Scene level = OpenLevel<Level3Scene> ("LevelThreeClicked", Prefab (), MenuTests.Popup<MiniGamePopUp> (GameManager.GameState.MinigamePopUp));
		Drag (level.vaccumPumpTool, At (level.vaccumPumpTool.GetComponent<VaccumPumpController> ().colName));
		Host.Run (1f);
		return level;
	}

	[Fact]
	public void J6_PumpShowerDryerDressAndShoesFinishTheLevel ()
	{
		Level3Scene level = Open ();
		Assert.False (level.character.activeSelf);
		Assert.True (level.vaccumPumpTool.GetComponent<VaccumPumpController> ().vaccumPumpAnim.activeSelf);
		// From the on button: frame 4 shows after 2 s, the tick and the shower unlock 0.7 s later,
		// and 2 s after that the character is back with the dress mud at depth 9.
		level.VaccumOnBtnCallback ();
		Host.Run (2f);
		Assert.True (level.pumpAnimFrames [4].activeSelf);
		Host.Run (0.7f);
		Assert.True (level.vaccumPumpTick.activeSelf);
		Assert.True (level.showerTool.collider.enabled);
		Host.Run (2f);
		Assert.True (level.character.activeSelf);
		Assert.Equal (9, level.dressMud.GetComponent<UISprite> ().depth);

		// A 0.5 s shower hold on the hair mud fades it out, ticks the step and plays the shower
		// sound.
		Drag (level.showerTool, At (level.hairMud), 0.5f);
		Assert.True (level.showerTick.activeSelf);
		Assert.True (level.hairMud.GetComponent<UISprite> ().alpha <= 0f);
		Assert.Contains ("Sounds/Shower", Host.Played);

		GameObject drops = level.showerTool.GetComponentsInChildren<ShowerController> () [0].waterDrops;
		// The dryer is held 5 s over the drops to tick its step and set the full smile.
		Drag (level.dryerTool, At (drops), 5f);
		Assert.True (level.dryerTick.activeSelf);
		Assert.Equal ("face_fullsmile_expression", level.faceExpression.GetComponent<UISprite> ().spriteName);

		Drag (level.dressTool, At (level.dressTool.GetComponent<DressGridController> ().colNameOne));
		// The first dress drop opens the minigame popup with index 2; after the unlock a second
		// drop slides the dress grid in.
		Assert.Equal (GameManager.GameState.MinigamePopUp, menus.NavigationStackPeek ());
		Assert.Equal (2, Singleton<GameManager>.Instance.minigameLevelIndex);
		menus.PopMenu ();
		PlayerPrefs.SetString ("01_dress", "True");
		Host.Run (1.1f);
		Drag (level.dressTool, At (level.dressTool.GetComponent<DressGridController> ().colNameOne));
		Assert.True (level.dressGrid.GetComponent<TweenPosition> ().enabled);
		level.DressItemClicked (level.dressesList [1]);
		Assert.Equal ("Level3/Dresses/LaceDress", level.dressSp.GetComponent<UITexture> ().mainTexture.name);

		Drag (level.shoeTool, At (level.shoeTool.GetComponent<ShoesGridController> ().colName));
		level.ShoeItemClicked (level.shoesList [1]);
		// Choosing the second shoe finishes the level and saves LevelThreeDone.
		Assert.Equal ("Level3/Shoes/GlassShoe", level.shoeSp.GetComponent<UITexture> ().mainTexture.name);
		Assert.Equal ("True", PlayerPrefs.GetString ("LevelThreeDone"));
		Assert.True (level.doneBtn.activeSelf);
	}

	[Fact]
	public void J6_AShowerReleasedTooEarlyLeavesASadFaceAndNoTick ()
	{
		Level3Scene level = Open ();
		level.VaccumOnBtnCallback ();
		Host.Run (5f);
		// A 0.1 s hold is too short: the face turns sad, no tick shows and the dryer stays
		// disabled.
		Drag (level.showerTool, At (level.hairMud), 0.1f);
		Assert.Equal ("face_sad_expression", level.faceExpression.GetComponent<UISprite> ().spriteName);
		Assert.False (level.showerTick.activeSelf);
		Assert.False (level.dryerTool.collider.enabled);
	}
}
