// The start: does the host's part that Unity would do. It builds the boot scene in code, runs the loop to the main menu, taps Play and runs until the map is shown.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Builds the boot scene and the menu prefabs of the main menu and the map, as the scene and the
/// prefabs would hold them. The tests build the same boot scene from here.
/// </summary>
public static class Boot
{
	/// <summary>
	/// Makes an object under parent at a local position with the components given. Tweens start
	/// disabled, to play when the game plays them; a drag object drags its own object.
	/// </summary>
	public static GameObject Make (string name, GameObject parent, float x, float y, params Type[] components)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3 (x, y, 0f);
		foreach (Type type in components) {
			Component c = go.AddComponent (type);
			if (c is UITweener)
				((UITweener)c).enabled = false;
			if (c is UIDragObject)
				((UIDragObject)c).target = go.transform;
		}
		return go;
	}

	/// <summary>A menu prefab: an inactive object that MenuManager instantiates for its state.</summary>
	public static T Prefab<T> (GameManager.GameState state, bool isPopup = false) where T : BaseMenu
	{
		GameObject go = new GameObject (state.ToString ());
		go.SetActive (false);
		T menu = go.AddComponent<T> ();
		menu.state = state;
		menu.isPopup = isPopup;
		return menu;
	}

	/// <summary>The camera, the managers with the menu prefabs, billing and analytics, activated together as a loaded scene.</summary>
	public static MenuManager Build (params BaseMenu[] menus)
	{
		Make ("Camera", null, 0f, 0f, typeof(Camera)).tag = "Camera";
		GameObject scene = new GameObject ("Boot");
		scene.SetActive (false);
		GameObject gameManager = Make ("GameManager", scene, 0f, 0f, typeof(GameManager));
		GameManager gm = gameManager.GetComponent<GameManager> ();
		gm.levelsList = Items (gameManager, "01_level", "02_level", "03_level");
		gm.LevelOneMiniGameItem = Items (gameManager, "01_magicStick");
		gm.LevelTwoMiniGameItem = Items (gameManager, "01_towel");
		gm.LevelThreeMiniGameItem = Items (gameManager, "01_dress");
		gm.LevelFourMiniGameItem = Items (gameManager, "01_crown");
		gm.LevelFiveMiniGameItem = Items (gameManager, "01_color");
		gm.levelTwoDressesList = Items (gameManager, "level2_dress");
		gm.levelThreeDressesList = Items (gameManager, "level3_dress");
		gm.levelTwoShoesList = Items (gameManager, "level2_shoe");
		gm.levelThreeShoesList = Items (gameManager, "level3_shoe");
		gm.levelFourShoesList = Items (gameManager, "level4_shoe");
		MenuManager menuManager = Make ("MenuManager", scene, 0f, 0f, typeof(MenuManager)).GetComponent<MenuManager> ();
		menuManager.menus = menus;
		Make ("SoundManager", scene, 0f, 0f, typeof(SoundManager));
		Make ("InAppPurchaseX", scene, 0f, 0f, typeof(InAppPurchaseX));
		GoogleAnalyticsV3 ga = Make ("GAv3", scene, 0f, 0f, typeof(GoogleAnalyticsV3)).GetComponent<GoogleAnalyticsV3> ();
		Make ("UniversalAnalytics", scene, 0f, 0f, typeof(UniversalAnalytics)).GetComponent<UniversalAnalytics> ().GAPrefab = ga;
		scene.SetActive (true);
		return menuManager;
	}

	/// <summary>The saved lock entries of one list, each locked until its key is saved "True".</summary>
	static LockUnlockItems[] Items (GameObject owner, params string[] keys)
	{
		LockUnlockItems[] items = new LockUnlockItems[keys.Length];
		for (int i = 0; i < keys.Length; i++) {
			items [i] = Make (keys [i], owner, 0f, 0f, typeof(LockUnlockItems)).GetComponent<LockUnlockItems> ();
			items [i].key = keys [i];
			items [i].isLocked = true;
		}
		return items;
	}

	public static MainMenuScene MainMenuPrefab ()
	{
		MainMenuScene menu = Prefab<MainMenuScene> (GameManager.GameState.MainMenu);
		menu.NuttyParentalGate = Make ("NuttyParentalGate", menu.gameObject, 0f, -2000f, typeof(TweenPosition));
		menu.NuttyParentalGate.GetComponent<TweenPosition> ().from = menu.NuttyParentalGate.transform.localPosition;
		return menu;
	}

	/// <summary>The map: eight stage buttons, stages 5 to 7 on base sprites with their lock entries, and the final story board.</summary>
	public static MapScene MapPrefab ()
	{
		MapScene map = Prefab<MapScene> (GameManager.GameState.MapScene);
		GameObject root = map.gameObject;
		GameObject[] buttons = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			GameObject parent = i >= 4 && i <= 6 ? Make ("level_" + (i + 1) + "_base", root, 200f * i, 0f, typeof(UISprite)) : root;
			buttons [i] = Make ("Level" + (i + 1) + "Btn", parent, parent == root ? 200f * i : 0f, 0f, typeof(UISprite), typeof(BoxCollider), typeof(LockUnlockItems));
			buttons [i].GetComponent<LockUnlockItems> ().isLocked = i > 0;
		}
		buttons [7].collider.enabled = false;
		map.levelOneBtn = buttons [0];
		map.levelTwoBtn = buttons [1];
		map.levelThreeBtn = buttons [2];
		map.levelFourBtn = buttons [3];
		map.levelFiveBtn = buttons [4];
		map.levelSixBtn = buttons [5];
		map.levelSevenBtn = buttons [6];
		map.levelEightBtn = buttons [7];
		map.levelTwoAnimSp = Make ("Level2Anim", root, 200f, 100f, typeof(UISpriteAnimation));
		map.levelThreeAnimSp = Make ("Level3Anim", root, 400f, 100f, typeof(UISpriteAnimation));
		map.levelFourAnimSp = Make ("Level4Anim", root, 600f, 100f, typeof(UISpriteAnimation));
		map.levelTwoAnimSp.GetComponent<UISpriteAnimation> ().enabled = false;
		map.levelThreeAnimSp.GetComponent<UISpriteAnimation> ().enabled = false;
		map.levelFourAnimSp.GetComponent<UISpriteAnimation> ().enabled = false;
		map.storyBoard = Make ("FinalStory", root, 0f, 1000f);
		map.storyBoardBase = Make ("FinalStoryBase", map.storyBoard, 0f, 0f, typeof(TweenPosition), typeof(TweenPosition));
		map.storyBoard.SetActive (false);
		map.levelsList = new GameObject[] { buttons [4], buttons [5], buttons [6] };
		return map;
	}
}

public static class Program
{
	public static int Main ()
	{
		Host.Reset (Directory.CreateTempSubdirectory ("player-").FullName);
		MenuManager menus = Boot.Build (Boot.MainMenuPrefab (), Boot.MapPrefab ());
		Host.Run (1f);
		Console.WriteLine ("== Menu on top: " + menus.NavigationStackPeek ());
		UnityEngine.Object.FindObjectOfType<MainMenuScene> ().PlayButtonClicked ();
		Host.Run (2f);
		Console.WriteLine ("== Menu on top: " + menus.NavigationStackPeek ());
		Console.WriteLine ("== Billing initialised: " + Unibiller.Initialised + ", levels bought: " + (PlayerPrefs.GetString (InAppPurchaseX.SKU_PURCHASE_LEVELS) == "True"));
		Console.WriteLine ("== Analytics hits: " + string.Join ("; ", UniversalAnalytics.googleAnalytics.hits));
		Console.WriteLine ("== Sounds: " + string.Join ("; ", Host.Played));
		foreach (string error in Host.Errors)
			Console.WriteLine ("== Error: " + error);
		return Host.Errors.Count == 0 ? 0 : 1;
	}
}
