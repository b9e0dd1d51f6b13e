using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Main menu: playing, more apps, feedback, privacy page and a parent-gated store.
/// </summary>
public class MainMenuScene : BaseMenu {

	public GameObject NuttyParentalGate;

	void Start()
	{
		Singleton<GameManager>.Instance.isMainMenu = true;

		UniversalAnalytics.LogScreenView ("MainMenuScreen");

		//Sound management
		Singleton<SoundManager>.Instance.PlayMenuBackgroundSound();
	}

	//Play button
	public void PlayButtonClicked()
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Universal Analysis for UI item click
		UniversalAnalytics.LogEvent ("UI Navigation", Constants.GA_ACTION_TYPE_BUTTON, "Play Clicks", 1);
		
		//Open Map
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MapScene);
	}

	//Morefun button
	public void MoreFunButtonClicked()
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Universal Analysis for UI item click
		UniversalAnalytics.LogEvent ("UI Navigation", Constants.GA_ACTION_TYPE_BUTTON, "Home Screen - More Fun Clicks", 1);

		// Chartboost shows its more-apps page at the default location.
		Chartboost.showMoreApps(CBLocation.Default);

		print("MorefunClicekd");
	}
	
	//Feedback button
	public void FeedbackButtonClicked(GameObject button)
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Universal Analysis for UI item click
		UniversalAnalytics.LogEvent ("UI Navigation", Constants.GA_ACTION_TYPE_BUTTON, "Rate Us Clicks", 1);

		button.GetComponent<Animation>().Play();
		//Opening feedback pop up screen
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.FeedbackPopUp);
	}
	
	//Privacy policy button
	public void PrivacyButtonClicked(GameObject button)
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Universal Analysis for UI item click
		UniversalAnalytics.LogEvent ("UI Navigation", Constants.GA_ACTION_TYPE_BUTTON, "Privacy Policy Clicks", 1);

		button.GetComponent<Animation>().Play();
		// Opens the privacy page outside the app in the system browser.
		Application.OpenURL("http://studio.example/privacy/");
	}

	//Store button
	public void StoreButtonClicked(GameObject button)
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Universal Analysis for UI item click
		UniversalAnalytics.LogEvent ("UI Navigation", Constants.GA_ACTION_TYPE_BUTTON, "IAP Store Clicks", 1);

		button.GetComponent<Animation>().Play();

		//Open IAP store
		NuttyParentalGate.GetComponent <TweenPosition> ().PlayForward ();
	}
}
