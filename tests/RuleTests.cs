/*
 * Each test boots the game through the shared GameTest base, drives one rule, and checks the
 * outcome with Find, Analytics.hits or the tool's position and the receiver's log. Host.Step or
 * Host.Run comes after each push, pop, key press or drag, because the menus and the tool only show
 * the change once the host advances.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules every job rests on: menu navigation, saved locks and dragged tools.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void MenuManager_FullMenusReplaceTheMenuBeneathPopupsLeaveItShown ()
	{
		Boot (global::Boot.Prefab<Store> (GameManager.GameState.Store, true), global::Boot.Prefab<GameOver> (GameManager.GameState.GameOver));
		MainMenuScene first = Find<MainMenuScene> ();

		// Store was registered with the flag set to true, and pushing it leaves the very same
		// MainMenuScene instance alive.
		menus.PushMenu (GameManager.GameState.Store);
		Host.Step ();
		Assert.True (first == Find<MainMenuScene> ());
		menus.PopMenu ();
		Host.Step ();
		Assert.Null (Find<Store> ());
		Assert.True (first == Find<MainMenuScene> ());

		// GameOver was registered without the flag, so pushing it removes the main menu, and
		// popping it builds a new instance rather than restoring the first.
		menus.PushMenu (GameManager.GameState.GameOver);
		Host.Step ();
		Assert.Null (Find<MainMenuScene> ());
		menus.PopMenu ();
		Host.Step ();
		Assert.NotNull (Find<MainMenuScene> ());
		Assert.False (first == Find<MainMenuScene> ());
		// The two hits are the one at boot and the one from rebuilding the menu after GameOver;
		// the Store round trip adds none.
		Assert.Equal (2, Analytics.hits.FindAll (h => h == "screen MainMenuScreen").Count);
	}

	[Fact]
	public void MenuManager_PopMenuToStateUnwindsAndTheBackKeyGoesBackOrAsksToQuit ()
	{
		Boot (global::Boot.Prefab<Store> (GameManager.GameState.Store, true), global::Boot.Prefab<ExitPopUp> (GameManager.GameState.ExitPopUp, true));
		menus.PushMenu (GameManager.GameState.MapScene);
		menus.PushMenu (GameManager.GameState.Store);
		Host.Step ();
		// Store and MapScene are unwound together in one call, leaving MainMenu on top.
		menus.PopMenuToState (GameManager.GameState.MainMenu);
		Host.Step ();
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());
		Assert.Null (Find<Store> ());
		Assert.Null (Find<MapScene> ());

		// Escape on the bottom menu opens ExitPopUp instead of popping, and a second Escape closes
		// that popup again.
		Host.PressKey (KeyCode.Escape);
		Host.Step ();
		Assert.Equal (GameManager.GameState.ExitPopUp, menus.NavigationStackPeek ());
		Host.PressKey (KeyCode.Escape);
		Host.Step ();
		Assert.Equal (GameManager.GameState.MainMenu, menus.NavigationStackPeek ());
		Assert.Null (Find<ExitPopUp> ());
	}

	[Fact]
	public void LockUnlockItems_ASavedKeyUnlocksTheNextSceneItemAnUnsavedOneStaysLocked ()
	{
		Boot ();
		LockUnlockItems[] saved = Find<GameManager> ().LevelOneMiniGameItem;
		// Saving the first level-one item lets a clone of it read as unlocked, so its lock icon is
		// hidden.
		saved [0].SaveData ();
		LockUnlockItems item = Make ("Stick", null, 0f, 0f, typeof(LockUnlockItems)).GetComponent<LockUnlockItems> ();
		item.lockIcon = Make ("Lock", null, 100f, 0f);
		item.makeClone (ref saved [0]);
		item.applyUIChanges ();
		Assert.False (item.isLocked);
		Assert.False (item.lockIcon.activeSelf);

		LockUnlockItems[] unsaved = Find<GameManager> ().LevelTwoMiniGameItem;
		LockUnlockItems towel = Make ("Towel", null, 0f, 0f, typeof(LockUnlockItems)).GetComponent<LockUnlockItems> ();
		// The level-two item was never saved, so the clone stays locked while still taking the
		// item's key.
		towel.makeClone (ref unsaved [0]);
		towel.applyUIChanges ();
		Assert.True (towel.isLocked);
		Assert.Equal ("01_towel", towel.key);
	}

	/// <summary>
	/// Logs ToolPressed and ToolReleased messages in arrival order, so a test can check both their
	/// sequence and the tool's name.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public string heard = "";

		void ToolPressed (GameObject tool)
		{
			heard += "pressed " + tool.name + ";";
		}

		void ToolReleased (GameObject tool)
		{
			heard += "released " + tool.name + ";";
		}
	}

	[Fact]
	public void ToolController_DragsTellsItsTargetAndGoesBackButNotWhileInUse ()
	{
		Boot ();
		Receiver window = Make ("Window", null, 0f, 0f, typeof(Receiver)).GetComponent<Receiver> ();
		GameObject tool = Tool ("Piece", null, 100f, 100f, window.gameObject, "ToolPressed", "ToolReleased");
		Host.Step ();

		Drag (tool, new Vector3 (300f, 300f, 0f));
		Assert.Equal ("pressed Piece;released Piece;", window.heard);
		// Half a second after release the tool is partway back, strictly between 100 and 300.
		Host.Run (0.5f);
		Assert.InRange (tool.transform.localPosition.x, 101f, 299f);
		Host.Run (0.6f);
		Assert.Equal ("pressed Piece;released Piece;", window.heard);
		Assert.Equal (100f, tool.transform.localPosition.x);

		// While the tool is in use, a drag leaves it where it was dropped and sends no messages.
		tool.GetComponent<ToolController> ().inUse = true;
		Drag (tool, new Vector3 (300f, 300f, 0f));
		Host.Run (1.1f);
		Assert.Equal (300f, tool.transform.localPosition.x);
		Assert.Equal ("pressed Piece;released Piece;", window.heard);
	}
}
