using UnityEngine;

/// <summary>
/// Outfit level: 8 GameEnd calls finish it, save LevelSevenDone and return to the map after 2 s.
/// </summary>
public class Level7Scene : BaseMenu {

	bool isLevelPurchased = false;
	int count = 0;

	public GameObject doneParticle;
	public GameObject storyBoardPanel;
	public GameObject storyBoardBase;
	public GameObject handPointer;
	public GameObject lockPreview;

	public GameObject NuttyParentalGate;

	void Start () {

		UniversalAnalytics.LogScreenView ("Level 7");

		//GA log for funnel analysis
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 7 Started", 1);

		if(PlayerPrefs.GetString("IsLevel7UniqueUser") != "True")
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 7 - First Time Played ", 1);
			PlayerPrefs.SetString("IsLevel7UniqueUser","True");
			PlayerPrefs.Save();
		}

		//Hacked logic
		storyBoardPanel.SetActive (true);

	}
	
	void Update()
	{
		//Check for purchase
		if( PlayerPrefs.GetString("com.prideto.fashionfiasco.levels") == "True" && !isLevelPurchased)
		{
			//Set lock state in-app purchase success from the store
			lockPreview.SetActive(false);
			// The latch stops the lock preview being hidden again every frame.
			isLevelPurchased = true;
		}
	}

	//Level is locked, so open store popup to purchase the level
	void OpenStorePopUp()
	{
		NuttyParentalGate.GetComponent <TweenPosition> ().PlayForward ();
	}

	void HideStoryBoard()
	{
		//Hide Storyboard
		storyBoardPanel.SetActive (false);

		//Check for IAP purchase state
		if (PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels") == "True") {
			//Activate hand pointer 
			handPointer.SetActive(true);
		}
		else {
			Invoke ("OpenStorePopUp", 0.1f);
		}	
	}

	void NavigateToHome()
	{
		Resources.UnloadUnusedAssets();
		Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.MapScene);
	}

	//Storyboard cross button
	public void StoryboardCrossBtnClicked()
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		
		//Moving down the story board
		storyBoardBase.GetComponents<TweenPosition>()[1].PlayForward();
		
		Invoke ("HideStoryBoard", 1f);
	}

	//Item has been checked - fix stye done
	public void GameEnd()
	{	
		//Check for game end
		if((count +=1) == 8)
		{	
			doneParticle.SetActive(true);
			//Save game state of level seven
			PlayerPrefs.SetString ("LevelSevenDone", "True");
			PlayerPrefs.Save();
			Invoke ("NavigateToHome", 2f);
		}
	}
	
	public void HomeBtnClicked()
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Back to Main Menu
		Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.MainMenu);
	}
	
	//A gem item had been selected remove pointer
	public void GemsItemsPressed()
	{
		handPointer.SetActive (false);
	}
}
