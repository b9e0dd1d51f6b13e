using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shows one menu prefab per game state through a navigation stack. A pushed menu hides the one
/// beneath unless it is a popup. Showing makes a fresh instance of the prefab unless that menu is
/// still live, and hiding destroys it.
/// </summary>
public class MenuManager : Singleton<MenuManager>
{
	public BaseMenu[] menus;

	private Stack<GameManager.GameState> navigationStack = new Stack<GameManager.GameState> ();
	private Dictionary<GameManager.GameState, BaseMenu> liveMenus = new Dictionary<GameManager.GameState, BaseMenu> ();

	void Start ()
	{
		PushMenu (GameManager.GameState.MainMenu);
	}

	void Update ()
	{
		// The back key asks to quit on the main menu and goes back anywhere else; while the game is
		// paused only the pause screen's Resume answers.
		if (Input.GetKeyDown (KeyCode.Escape) && navigationStack.Count > 0 && !Singleton<GameManager>.Instance.isPaused)
		{
			if (NavigationStackPeek () == GameManager.GameState.MainMenu)
				PushMenu (GameManager.GameState.ExitPopUp);
			else
				liveMenus [NavigationStackPeek ()].BackBtnPressed ();
		}
	}

	public void PushMenu (GameManager.GameState state)
	{
		if (navigationStack.Count > 0 && !MenuPrefab (state).isPopup)
			HideMenu (navigationStack.Peek ());
		navigationStack.Push (state);
		ShowMenu (state);
	}

	public void PopMenu ()
	{
		HideMenu (navigationStack.Pop ());
		if (navigationStack.Count > 0)
			ShowMenu (navigationStack.Peek ());
	}

	/// <summary>
	/// Unwinds the stack down to state and shows it afresh, so a live menu of that state starts over.
	/// </summary>
	public void PopMenuToState (GameManager.GameState state)
	{
		while (navigationStack.Peek () != state)
			HideMenu (navigationStack.Pop ());
		HideMenu (state);
		ShowMenu (state);
	}

	public GameManager.GameState NavigationStackPeek ()
	{
		return navigationStack.Peek ();
	}

	private BaseMenu MenuPrefab (GameManager.GameState state)
	{
		foreach (BaseMenu menu in menus)
			if (menu.state == state)
				return menu;
		return null;
	}

	private void ShowMenu (GameManager.GameState state)
	{
		if (liveMenus.ContainsKey (state))
			return;
		GameObject menuObject = (GameObject)Instantiate (MenuPrefab (state).gameObject);
		BaseMenu menu = menuObject.GetComponent<BaseMenu> ();
		liveMenus [state] = menu;
		menu.MenuWillAppear ();
		menuObject.SetActive (true);
		menu.MenuDidAppear ();
	}

	private void HideMenu (GameManager.GameState state)
	{
		BaseMenu menu;
		if (!liveMenus.TryGetValue (state, out menu))
			return;
		liveMenus.Remove (state);
		menu.MenuWillDisappear ();
		Destroy (menu.gameObject);
		menu.MenuDidDisappear ();
	}
}
