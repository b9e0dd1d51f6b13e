/*
 * Closes the privacy popup by reversing its slide-in tween. When that tween finishes, it clears
 * GameManager's pause flag and pops the menu.
 */
using UnityEngine;

public class PrivacyPolicyPopUp : BaseMenu
{
	public GameObject basePopUp;

	private void HidePrivacyPolicyPopup()
	{
		Singleton<GameManager>.Instance.isPaused = false;
		Singleton<MenuManager>.Instance.PopMenu();
	}

	public void OkButtonCallback()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		basePopUp.GetComponent<TweenPosition>().PlayReverse();
		basePopUp.GetComponent<TweenPosition>().AddOnFinished(HidePrivacyPolicyPopup);
	}

}
