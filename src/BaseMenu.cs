/*
 * Base for menu screens: each carries a game state and a popup flag. By default, Back pops the top
 * menu from the menu manager.
 */
using UnityEngine;

public class BaseMenu : MonoBehaviour
{
	public GameManager.GameState state;
	public bool isPopup;
	public virtual void BackBtnPressed ()
	{
		Singleton<MenuManager>.Instance.PopMenu ();
	}

	public virtual void NextButtonPressed ()
	{
		
	}

	public void MenuWillAppear ()
	{
		
	}

	public void MenuDidAppear ()
	{
		
	}

	public void MenuWillDisappear ()
	{
		
	}

	public void MenuDidDisappear ()
	{

	}
}
