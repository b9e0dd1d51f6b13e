/*
 * Runs the level-select map. On start it copies saved lock state onto the scene's level objects,
 * schedules an interstitial ad and unlocks level buttons from PlayerPrefs flags, then rechecks
 * once if the levels purchase flag appears later. Each unlock test is the previous level's
 * completion flag or the levels purchase flag, and the click handlers for levels two to four
 * repeat that test before pushing a level state onto MenuManager. Level eight opens a story popup
 * whose two TweenPosition components, by index, slide it in and out.
 */
using UnityEngine;

public class MapScene : BaseMenu
{

	/// <summary>
	/// Latches once the purchase flag has been seen in Update, so the unlock pass reruns a single
	/// time rather than every frame.
	/// </summary>
	private bool isLevelPurchased;

	public GameObject levelOneBtn;
	public GameObject levelTwoBtn;
	public GameObject levelThreeBtn;
	public GameObject levelFourBtn;
	public GameObject levelFiveBtn;
	public GameObject levelSixBtn;
	public GameObject levelSevenBtn;
	public GameObject levelEightBtn;

	public GameObject levelTwoAnimSp;
	public GameObject levelThreeAnimSp;
	public GameObject levelFourAnimSp;

	public GameObject storyBoard;
 	public GameObject storyBoardBase;
	
	/// <summary>
	/// Index-aligned with GameManager.levelsList; null entries are skipped by
	/// applyGameStateOnDecorationList.
	/// </summary>
	public GameObject[] levelsList;

	void Start()
	{
		Singleton<GameManager>.Instance.isMainMenu = false;
		Invoke ("AdsDelayCallback", 1.2f);
		UniversalAnalytics.LogScreenView ("Map Scene");
		Singleton<SoundManager>.Instance.PlayBackgroundSound ();

		// Copies each saved LockUnlockItems entry onto the matching scene object, then shares the
		// scene objects with GameManager as levels.
		applyGameStateOnDecorationList(ref levelsList, Singleton<GameManager>.Instance.levelsList);
		Singleton<GameManager>.Instance.levels = levelsList;

		CheckLockUnlockLevels ();	

	}

	void Update()
	{
		// Polled every frame so a flag set after Start still unlocks the buttons; the check
		// compares against the exact string "True".
		if (PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True" && !isLevelPurchased) 
		{
			CheckLockUnlockLevels();

			isLevelPurchased = true;
		}
		
	}

	private void AdsDelayCallback()
	{
		// The first call after launch only clears isGameFirstLoop and shows no ad. Later calls
		// alternate between the MAINMENU and GAMEOVER placements, flipping isRandamize each time.
		// Example: isRandamize true shows MAINMENU and sets it false, so the next visit shows
		// GAMEOVER.
		if(!Singleton<GameManager>.Instance.isGameFirstLoop)
		{
			if(Singleton<GameManager>.Instance.isRandamize)
			{
				Singleton<GameManager>.Instance.isRandamize = false;
				
				AdsManager.ShowGameStateAd(eGameStates.MAINMENU);
				
				print("MainMenu Ad");
			}
			else if(!Singleton<GameManager>.Instance.isRandamize)
			{
				print("GameOver Ad");
				Singleton<GameManager>.Instance.isRandamize = true;
				
				AdsManager.ShowGameStateAd(eGameStates.GAMEOVER);
			}
			
		}
		else
		{
			Singleton<GameManager>.Instance.isGameFirstLoop = false;
		}
	}
	
	private void CheckLockUnlockLevels()
	{
		// Each block can only unlock: a true flag swaps in the unlocked sprite names and nothing
		// here relocks, so rerunning the method only adds unlocks.
		if((PlayerPrefs.GetString ("LevelOneDone")=="True") || PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True")
		{
			levelTwoBtn.GetComponent<UISprite> ().spriteName = "level_2_label";
			levelTwoAnimSp.GetComponent<UISpriteAnimation> ().enabled = true;
			
		}

		
		if((PlayerPrefs.GetString ("LevelTwoDone")=="True")	   || PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True")
		{
			
			levelThreeBtn.GetComponent<UISprite> ().spriteName = "level_3_label";
			levelThreeAnimSp.GetComponent<UISpriteAnimation> ().enabled = true;
			
		}
		if((PlayerPrefs.GetString ("LevelThreeDone")=="True")	   || PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True")
		{
			
			levelFourAnimSp.GetComponent<UISpriteAnimation> ().enabled = true;
			levelFourBtn.GetComponent<UISprite> ().spriteName = "level_4_label";
			
			
		}
		// Levels five to seven use the 01_level to 03_level keys and change both the parent's
		// background sprite and the label sprite, with no animation.
		if((PlayerPrefs.GetString ("01_level")=="True")	   || PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True")
		{
			
			levelFiveBtn.transform.parent.GetComponent<UISprite> ().spriteName = "level_5";
			levelFiveBtn.GetComponent<UISprite> ().spriteName = "level_5_label";
			
			
		}
		if((PlayerPrefs.GetString ("02_level")=="True")	   || PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True")
		{
			
			levelSixBtn.transform.parent.GetComponent<UISprite> ().spriteName = "level_6";
			levelSixBtn.GetComponent<UISprite> ().spriteName = "level_6_label";
			
			
		}
		if((PlayerPrefs.GetString ("03_level")=="True")	   || PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True")
		{
			
			levelSevenBtn.transform.parent.GetComponent<UISprite> ().spriteName = "level_7";
			levelSevenBtn.GetComponent<UISprite> ().spriteName = "level_7_label";
			
			
		}	
		// Level eight changes no sprite; enabling its collider is what lets it receive clicks.
		if((PlayerPrefs.GetString ("LevelSevenDone")=="True")|| PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True")
		{
			levelEightBtn.collider.enabled = true;
		}

	}

	private void applyGameStateOnDecorationList(ref GameObject[] gameObjects, LockUnlockItems[] dataArray)
	{
		// Loops over dataArray's length, so gameObjects needs at least as many entries. makeClone
		// receives each data element by ref, and then applyUIChanges updates that object's
		// visuals.
		for (int i=0; i < dataArray.Length; i++) 
		{
			if(gameObjects[i]!=null)
			{
				LockUnlockItems obj = gameObjects[i].GetComponent<LockUnlockItems>();
				obj.makeClone(ref dataArray[i]);
				obj.applyUIChanges();
			}
		}
	}
	
	void HideFinalStoryPopUp()
	{
		storyBoard.SetActive(false);
		// Resetting both tweens lets the next LevelEightClicked slide the board in again from its
		// start. Index 0 is the in-slide and index 1 the out-slide, so component order matters.
		storyBoardBase.GetComponents<TweenPosition>()[0].ResetToBeginning();
		storyBoardBase.GetComponents<TweenPosition>()[1].ResetToBeginning();
	}


	public void LevelOneClicked(GameObject button)
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Level 1", 1);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.Level1);
	}

	public void LevelTwoClicked(GameObject button)
	{
		// A locked level two to four ignores the click entirely, with no sound or analytics; the
		// unlock test matches CheckLockUnlockLevels.
		if ((PlayerPrefs.GetString ("LevelOneDone") == "True")|| PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True") 
		{
			Singleton<SoundManager>.Instance.PlayButtonClickSound ();
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Level 2", 1);
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.Level2);
		}

	}
	
	public void LevelThreeClicked(GameObject button)
	{
		if ((PlayerPrefs.GetString ("LevelTwoDone") == "True")|| PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True") 
		{
			Singleton<SoundManager>.Instance.PlayButtonClickSound ();
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Level 3", 1);
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.Level3);
		}

	}
	
	public void LevelFourClicked(GameObject button)
	{
		if ((PlayerPrefs.GetString ("LevelThreeDone") == "True")|| PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels")=="True") {
			Singleton<SoundManager>.Instance.PlayButtonClickSound ();
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Level 4", 1);
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.Level4);
		}

	}


	public void LevelFiveClicked(GameObject button)
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		LockUnlockItems obj = button.GetComponent<LockUnlockItems> ();

		// Levels five to seven push the level state whether locked or not; only the unlocked
		// branch logs the analytics event.
		if (obj.isLocked) {
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.Level5);
		} else {
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Level 5", 1);
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.Level5);
		}
	}


	public void LevelSixClicked(GameObject button)
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		LockUnlockItems obj = button.GetComponent<LockUnlockItems> ();

		if (obj.isLocked) {
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.Level6);
		} else {
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Level 6", 1);
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.Level6);
		}
	}

	public void LevelSevenClicked(GameObject button)
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		LockUnlockItems obj = button.GetComponent<LockUnlockItems> ();

		if (obj.isLocked) {
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.Level7);
		} else {
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Level 7", 1);
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.Level7);
		}
	}

	public void LevelEightClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		// The board stays active until FinalStoryCrossBtnClicked hides it one second after its
		// out-slide starts.
		storyBoard.SetActive(true);
		storyBoardBase.GetComponents<TweenPosition>()[0].PlayForward();
	}

		
	public void FinalStoryCrossBtnClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		storyBoardBase.GetComponents<TweenPosition>()[1].PlayForward();
		// The one-second delay lets the out-slide play before the board is deactivated and its
		// tweens are reset.
		Invoke ("HideFinalStoryPopUp", 1f);

	}

	public void MiniGameClicked()
	{    
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_GAMEPLAY, Constants.GA_ACTION_TYPE_BUTTON, "Mini Game", 1);
		// Copies the saved mini-game progress index into GameManager, which is 0 when it was never
		// saved. MiniGame reads that index to pick its per-level targets and its gift.
		Singleton<GameManager>.Instance.minigameLevelIndex = PlayerPrefs.GetInt("MiniGameItemsIndex");
		Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.Minigame);
	}

	public void StoreBtnClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		UniversalAnalytics.LogEvent ("UI Navigation", Constants.GA_ACTION_TYPE_BUTTON, "IAP Store Clicks", 1);
		Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.Store);
	}

	public void MoreFunClicked()
	{
		Singleton<SoundManager>.Instance.PlayButtonClickSound ();
		UniversalAnalytics.LogEvent ("UI Navigation", Constants.GA_ACTION_TYPE_BUTTON, "Level Screen - More Fun Clicks", 1);
		ChartboostSDK.Chartboost.showMoreApps (ChartboostSDK.CBLocation.Default);

	}

}
