/*
 * Handles the quit confirmation popup: yes logs an analytics event, plays a click and quits the
 * application, while no logs, clicks, shrinks the popup and pops the menu one second later.
 */
using UnityEngine;

public class ExitPopUp :  BaseMenu
{
	public GameObject exitPopup;

	public void ExitPopUpYesBtnCallback()
	{
		UniversalAnalytics.LogEvent("UI Navigation","Quit Button Clicked","Yes Clicks " , 1);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		Application.Quit();
	}

	public void ExitPopUpNoBtnCallback()
	{
		UniversalAnalytics.LogEvent("UI Navigation","Quit Button Clicked","No Clicks " , 1);
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		exitPopup.GetComponent<TweenScale>().PlayReverse();
		Invoke("HidePopUp",1);
	}
	
	void HidePopUp()
	{
		Singleton<MenuManager>.Instance.PopMenu();
	}
}
