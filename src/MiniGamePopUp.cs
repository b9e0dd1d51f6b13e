/*
 * Handles the mini-game result popup. Home returns to the main menu, play replaces this popup with
 * a fresh mini-game, and the cross button pops it one second after starting its shrink tween.
 */
using UnityEngine;

public class MiniGamePopUp : BaseMenu
{
	public GameObject basePopup;

	public void HomeBtnClicked()
	{
		Singleton<MenuManager>.Instance.PopMenuToState (GameManager.GameState.MainMenu);
	}

	public void PlayBtnClicked()
	{
		Singleton<MenuManager>.Instance.PopMenu ();
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.Minigame);
	}

	public void CrossButtonClicked()
	{
		basePopup.GetComponent<TweenScale>().PlayReverse ();
		Invoke ("HideMiniGamePopup", 1);
	}
	
	void HideMiniGamePopup()
	{
		Singleton<MenuManager>.Instance.PopMenu ();
	}
}
