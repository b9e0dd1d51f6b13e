/*
 * Builds a level-1 prefab by hand and plays it from the map's stage-1 button. Prefab puts five
 * tools in a tools grid, each with its controller, targets and the shared face sprite; Tool,
 * ChildTool and Targets wire the press and release messages and the TweenPosition destinations the
 * controllers use. Open adds the minigame popup and closes the storyboard. The first test drags
 * the tools in order and runs the host clock long enough for each step's animation. It checks the
 * ticks, the unlocking of the next tool, the minigame lock on the magic stick, saved progress and
 * analytics, and the way back to the map and the main menu. The second test drops a tool away from
 * its target.
 */
using UnityEngine;
using Xunit;

/// <summary>J4: level 1, its five tools in order, from the map's stage-1 button.</summary>
public class Level1Tests : GameTest
{
	public static Level1Scene Prefab ()
	{
		Level1Scene level = global::Boot.Prefab<Level1Scene> (GameManager.GameState.Level1);
		GameObject root = level.gameObject;
		root.tag = "Level1";
		// The grid carries a TweenPosition of its own; every tool below is made as its child.
		GameObject grid = level.toolsGrid = Make ("ToolsGrid", root, 0f, 0f, typeof(TweenPosition));
		level.faceExpression = Make ("Face", root, -1000f, 0f, typeof(UISprite));

		// With two TweenPositions, Targets sets index 1 to the target straight above at (-400,
		// 300), and Hit(tool, 1) later drags there; the tween count is one more than the target
		// count.
		level.magicBottleTool = Tool ("MagicBottle", grid, -400f, -300f, null, "MagicBottlePressed", "MagicBottleReleased", 2);
		MagicBottleController bottle = level.magicBottleTool.AddComponent<MagicBottleController> ();
		bottle.colName = Targets (root, level.magicBottleTool, -400f, 300f, 1, typeof(BoxCollider)) [0];
		bottle.faceExpression = level.faceExpression;
		Fill (bottle);

		// The tool's own press and release messages are empty; ChildTool points them at a child
		// tip that carries the TweezerController.
		level.tweezerTool = Tool ("Tweezer", grid, -200f, -300f, null, "", "", 4);
		TweezerController tweezer = ChildTool<TweezerController> (level.tweezerTool, "TweezerPressed", "TweezerReleased");
		// Three hairs at x -200, -140 and -80, y 300, filling TweenPosition 1 to 3 of the four on
		// the tweezer.
		GameObject[] hairs = Targets (root, level.tweezerTool, -200f, 300f, 3, typeof(BoxCollider), typeof(Rigidbody));
		tweezer.colNameOne = hairs [0];
		tweezer.colNameTwo = hairs [1];
		tweezer.colNameThree = hairs [2];
		tweezer.faceExpression = level.faceExpression;
		Fill (tweezer);

		level.syrupBottleTool = Tool ("SyrupBottle", grid, 0f, -300f, null, "SyrupBottlePressed", "SyrupBottleReleased", 2);
		SyrupBottleController syrup = level.syrupBottleTool.AddComponent<SyrupBottleController> ();
		syrup.colName = Targets (root, level.syrupBottleTool, 100f, 300f, 1, typeof(BoxCollider), typeof(UISprite)) [0];
		syrup.faceExpression = level.faceExpression;
		Fill (syrup);
		// The big-foot body starts hidden so the syrup step can be seen turning it on.
		syrup.bigFootBody.SetActive (false);

		level.pimpleStickTool = Tool ("PimpleStick", grid, 200f, -300f, null, "", "", 4);
		PimpleController pimple = ChildTool<PimpleController> (level.pimpleStickTool, "PimpleSickPressed", "PimpleSickReleased");
		GameObject[] pimples = Targets (root, level.pimpleStickTool, 200f, 300f, 3, typeof(BoxCollider), typeof(UISprite), typeof(TweenAlpha));
		// Each pimple fades to alpha 0, which the test reads back on the second pimple.
		foreach (GameObject p in pimples)
			p.GetComponent<TweenAlpha> ().to = 0f;
		pimple.colNameOne = pimples [0];
		pimple.colNameTwo = pimples [1];
		pimple.colNameThree = pimples [2];
		pimple.faceExpression = level.faceExpression;
		Fill (pimple);

		level.magicStickTool = Tool ("MagicStick", grid, 400f, -300f, null, "MagicStickPressed", "MagicStickReleased", 3);
		// LockUnlockItems makes the magic stick minigame-locked; the test unlocks it through the
		// saved key "01_magicStick".
		level.magicStickTool.AddComponent<LockUnlockItems> ();
		MagicStickController stick = level.magicStickTool.AddComponent<MagicStickController> ();
		stick.colName = Targets (root, level.magicStickTool, 500f, 300f, 1, typeof(BoxCollider)) [0];
		stick.faceExpression = level.faceExpression;
		stick.body = Make ("Body", root, 600f, 0f, typeof(UITexture));
		Fill (stick);
		// The magic stick is the one item this level gates behind the minigame.
		level.minigameItem = new GameObject[] { level.magicStickTool };
		// FillLevel fills the remaining fields and hides the ticks, the Done button and the
		// checklist window.
		return FillLevel (level);
	}

	Level1Scene Open ()
	{
		// OpenLevel presses LevelOneClicked on the map, closes the storyboard and runs 1.1 s.
		return OpenLevel<Level1Scene> ("LevelOneClicked", Prefab (), MenuTests.Popup<MiniGamePopUp> (GameManager.GameState.MinigamePopUp));
	}

	[Fact]
	public void J4_TheFiveToolsInOrderFinishTheLevel ()
	{
		Level1Scene level = Open ();
		Assert.False (level.storyBoardPanel.activeSelf);
		// At the start only the first tool is usable: the tweezer's collider is off and its sprite
		// dimmed to 0.3.
		Assert.False (level.tweezerTool.collider.enabled);
		Assert.Equal (0.3f, level.tweezerTool.GetComponent<UISprite> ().alpha);

		Drag (level.magicBottleTool, Hit (level.magicBottleTool, 1));
		// 4.5 s covers the bottle's animation; after it the tweezer is enabled and the bottle
		// itself dimmed.
		Host.Run (4.5f);
		Assert.True (level.magicBottleTick.activeSelf);
		Assert.True (level.tweezerTool.collider.enabled);
		Assert.Equal (0.3f, level.magicBottleTool.GetComponent<UISprite> ().alpha);

		// Each hair is the tweezer's target i - 1 at Hit index i, with 4.5 s for each pull.
		for (int i = 1; i <= 3; i++) {
			Drag (level.tweezerTool, Hit (level.tweezerTool, i));
			Host.Run (4.5f);
		}
		Assert.True (level.tweezerTick.activeSelf);
		Assert.False (level.tweezerTool.GetComponentsInChildren<TweezerController> () [0].colNameThree.activeSelf);

		Drag (level.syrupBottleTool, Hit (level.syrupBottleTool, 1));
		Host.Run (7.5f);
		Assert.True (level.syrupBottleTick.activeSelf);
		Assert.True (level.syrupBottleTool.GetComponent<SyrupBottleController> ().bigFootBody.activeSelf);

		for (int i = 1; i <= 3; i++) {
			Drag (level.pimpleStickTool, Hit (level.pimpleStickTool, i));
			Host.Run (3.2f);
		}
		Assert.True (level.pimpleStickTick.activeSelf);
		Assert.Equal (0f, level.pimpleStickTool.GetComponentsInChildren<PimpleController> () [0].colNameTwo.GetComponent<UISprite> ().alpha);

		// The first drop of the locked stick pushes the minigame popup with minigameLevelIndex 0
		// instead of using the tool.
		Drag (level.magicStickTool, Hit (level.magicStickTool, 1));
		Host.Step ();
		Assert.Equal (GameManager.GameState.MinigamePopUp, menus.NavigationStackPeek ());
		Assert.Equal (0, Singleton<GameManager>.Instance.minigameLevelIndex);
		Find<MiniGamePopUp> ().CrossButtonClicked ();
		Host.Run (1.1f);
		// Saving the unlock key while the level runs, then 1.1 s more, is enough for
		// LockUnlockItems to clear isLocked.
		PlayerPrefs.SetString ("01_magicStick", "True");
		Host.Run (1.1f);
		Assert.False (level.magicStickTool.GetComponent<LockUnlockItems> ().isLocked);

		// The second drop does the real step: body texture swapped, LevelOneDone saved, Done shown
		// and the completion event sent.
		Drag (level.magicStickTool, Hit (level.magicStickTool, 1));
		Host.Run (2.5f);
		Assert.Equal ("Level1/correct_body", level.magicStickTool.GetComponent<MagicStickController> ().body.GetComponent<UITexture> ().mainTexture.name);
		Assert.Equal ("True", PlayerPrefs.GetString ("LevelOneDone"));
		Assert.True (level.doneBtn.activeSelf);
		Assert.Contains ("event Level Progression|Level Stats|Level 1 Completed|1", Analytics.hits);

		level.CheckListButtonClicked (level.checklistButton);
		Assert.True (level.checkListWindow.activeSelf);
		level.CheckListCrossButtonClicked ();
		Assert.False (level.checkListWindow.activeSelf);
		level.DoneBtnClicked ();
		Host.Step ();
		Assert.Equal (GameManager.GameState.MapScene, menus.NavigationStackPeek ());
		// The level is reopened from the map so its Home button can be checked to lead to the main
		// menu.
		Find<MapScene> ().LevelOneClicked (null);
		Host.Step ();
		Find<Level1Scene> ().HomeBtnClicked ();
		Host.Step ();
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());
	}

	[Fact]
	public void J4_AToolReleasedAwayFromItsTargetGoesBackAndTheLevelWaits ()
	{
		Level1Scene level = Open ();
		Vector3 start = level.magicBottleTool.transform.localPosition;
		// (-700, 0) is far from every target, so the bottle returns to its start x within 1.1 s
		// and nothing unlocks.
		Drag (level.magicBottleTool, new Vector3 (-700f, 0f, 0f));
		Host.Run (1.1f);
		Assert.Equal (start.x, level.magicBottleTool.transform.localPosition.x);
		Assert.False (level.tweezerTool.collider.enabled);
		Assert.False (level.magicBottleTick.activeSelf);
	}
}
