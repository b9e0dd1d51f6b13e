using UnityEngine;

/// <summary>
/// Scene for the cart repair level: tools unlock one at a time in the order shower, towel, window,
/// wheel, paint, and finishing paint marks the level done.
/// </summary>
public class Level5Scene : BaseMenu {

	/// <summary>
	/// Latch so the color unlock UI is applied once, even though Update polls PlayerPrefs every
	/// frame.
	/// </summary>
	bool isColorUnlocked = false;
	/// <summary>
	/// Latch so the purchase sound and tools-grid tween fire once per scene load when the purchase
	/// flag appears.
	/// </summary>
	bool isLevelPurchased = false;
	
	public GameObject showerTool;
	public GameObject towelTool;
	public GameObject windowTool;
	public GameObject wheelTool;
	public GameObject paintTool;

	public GameObject showerTick;
	public GameObject towelTick;
	public GameObject windowTick;
	public GameObject wheelTick;
	public GameObject paintTick;

	public GameObject cartRoof;	
	public GameObject damagedWheel;
	public GameObject repairedWheel;
	public GameObject glassWindowCrack;

	public GameObject checklistButton;
	public GameObject checklistParticles;
	public GameObject checkListWindow;
	public GameObject checkListWindowBase;

	public GameObject storyBoardPanel;
	public GameObject storyBoardBase;

	public GameObject paintBrush;
	public GameObject paintBrushColor;
	public GameObject handPaintPointer;

	public GameObject toolsGrid;
	public GameObject colorsGrid;
	public Color[] colors;

	public GameObject toolDoneParticle;
	public GameObject homeBtn;
	public GameObject storeBtn;
	public GameObject doneBtn;

	public UIProgressBar pgBar;
	public GameObject[] minigameItem;
	public GameObject lockPreview;

	public GameObject NuttyParentalGate;

	void Start () {
		
		UniversalAnalytics.LogScreenView ("Level 5");

		//GA log for funnel analysis
		UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 5 Started", 1);

		// Only the first play on this device logs the unique-user event; the flag is saved at once
		// so a crash later in Start cannot log it twice.
		if(PlayerPrefs.GetString("IsLevel5UniqueUser") != "True")
		{
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 5 - First Time Played ", 1);
			PlayerPrefs.SetString("IsLevel5UniqueUser","True");
			PlayerPrefs.Save();
		}

		Singleton<SoundManager>.Instance.PlayLevelFiveEnterSound();

		//Hacked logic
		storyBoardPanel.SetActive (true);

		SetToolsInitialState ();

		//Save mini game item data
		applyGameStateOnDecorationList (ref minigameItem, Singleton<GameManager>.Instance.LevelFiveMiniGameItem);
		// The same array that just took the saved item state is handed back to the GameManager, so
		// later changes to these items are visible there.
		Singleton<GameManager>.Instance.LevelFiveMiniGameToolItem = minigameItem;
	}
	
	void Update()
	{
		//Apply UI Changes to colors
		if(PlayerPrefs.GetString("01_color") == "True" && !isColorUnlocked)
		{
			// Reads minigameItem[0], so the array must hold at least one element with a
			// LockUnlockItems component.
			minigameItem[0].GetComponent<LockUnlockItems>().applyUIChanges();
			isColorUnlocked = true;
		}

		// Polled each frame because the purchase is completed by the store outside this scene,
		// which only leaves this flag in PlayerPrefs.
		if (PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels") == "True" && !isLevelPurchased) {

			//Set lock state in-app purchase success from the store
			Singleton<SoundManager>.Instance.PlayLevelFiveToolsUseSound(0);

			isLevelPurchased = true;
			toolsGrid.GetComponent <TweenPosition>().PlayForward();
		}
	}

	//Set only shower and colors are accessable at start
	void SetToolsInitialState()
	{
		// Only the shower starts enabled; each later tool is enabled by AnimationsOnToolDone when
		// the one before it finishes.
		showerTool.collider.enabled = true;

		towelTool.collider.enabled = false;
		windowTool.collider.enabled = false;
		wheelTool.collider.enabled = false;
		paintTool.collider.enabled = false;

		// 0.3 alpha is the dimmed look for a locked tool; AnimationsOnToolDone restores 1 on
		// unlock and sets 0.3 back on the finished tool.
		towelTool.GetComponent <UISprite> ().alpha = 0.3f;
		windowTool.GetComponent <UISprite> ().alpha = 0.3f;
		wheelTool.GetComponent <UISprite> ().alpha = 0.3f;
		paintTool.GetComponent <UISprite> ().alpha = 0.3f;
	}

	//Get persistent mini game data
	private void applyGameStateOnDecorationList(ref GameObject[] gameObjects, LockUnlockItems[] dataArray)
	{ 
		// Loops over dataArray's length, so gameObjects must be at least as long; null slots are
		// skipped without touching their saved data.
		for(int iteratorIndex = 0; iteratorIndex < dataArray.Length; iteratorIndex++)
		{
			if(gameObjects[iteratorIndex] != null)
			{ 
				LockUnlockItems itemData = gameObjects[iteratorIndex].GetComponent<LockUnlockItems>();
				// Passes the saved entry by ref, so makeClone can read from or replace the
				// GameManager's own entry.
				itemData.makeClone(ref dataArray[iteratorIndex]);
				
				itemData.applyUIChanges();
			}
		}
	}

	//Hide particles for checklist
	void HideChecklistParticles()
	{
		checklistParticles.particleEmitter.emit = false;
	}

	//Common on tool action completion
	void AnimationsOnToolDone(GameObject tool, GameObject prevTool, bool isFadeOut, GameObject toolTick)
	{
		//Play sparkle sound
		Singleton<SoundManager>.Instance.PlaySparkleSound();
		// tool is null for the last step, where there is no next tool to unlock.
		if (tool != null) {
			tool.collider.enabled = true;
			tool.GetComponent <UISprite>().alpha = 1f;
		}

		// prevTool is used only when isFadeOut is true, so it may be null when that flag is false.
		if(isFadeOut)
			prevTool.GetComponent <UISprite>().alpha = 0.3f;
			
		//Activate Tick
		toolTick.SetActive (true);

		//Checklist button - Animation
		checklistButton.GetComponent<TweenRotation>().PlayForward();

		//Checklist particles - Animation
		checklistParticles.particleEmitter.emit = true;
		// The emitter is stopped by name after 1.5 s; renaming HideChecklistParticles breaks this
		// Invoke with no compile error.
		Invoke ("HideChecklistParticles", 1.5f);
	}
	
	/// <summary>
	/// Each name unlocks the next tool and ticks the current one; names are compared exactly, so an
	/// unknown name does nothing.
	/// </summary>
	void ToolsUtilizationDone (string toolName)
	{
		if (toolName == "shower") {

			//Actions if shower is cleaned
			AnimationsOnToolDone(towelTool, showerTool, true, showerTick);
			// The shower and wheel steps wait 1 s before the done particles; the other steps show
			// them at once.
			Invoke ("ShowDoneParticles", 1f);
			Singleton<SoundManager>.Instance.PlayLevelFiveToolsUseSound(1);
		} 
		
		if (toolName == "towel") {
			
			//Actions on cleaning the dirt
			AnimationsOnToolDone(windowTool, towelTool, true, towelTick);
			ShowDoneParticles ();
		}
		
		if (toolName == "window") {
			
			//Actions if the cart window is repaired
			AnimationsOnToolDone(wheelTool, windowTool, true, windowTick);
			ShowDoneParticles ();
		}
		
		if (toolName == "wheel") {
			
			//Actions if the cart wheel has been repaired
			AnimationsOnToolDone(paintTool, wheelTool, true, wheelTick);
			Invoke ("ShowDoneParticles", 1f);
		}
		
		// Paint is the last step: it logs completion, shows the done button and saves
		// LevelFiveDone.
		if (toolName == "paint") {

			//GA log for funnel analysis
			UniversalAnalytics.LogEvent (Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 5 Completed", 1);

			//Actions if painitng on the cart is done
			AnimationsOnToolDone(null, paintTool, false, paintTick);
			ShowDoneParticles ();
			
			//Done button - Animation
			doneBtn.SetActive(true);

			//Play done nd end sound
			Singleton<SoundManager>.Instance.PlayEndGameSound();
			Singleton<SoundManager>.Instance.PlayDoneSound();

			//Save game state of level 5
			PlayerPrefs.SetString ("LevelFiveDone", "True");
			PlayerPrefs.Save();
		}
	}

	void ShowDoneParticles()
	{
		toolDoneParticle.particleEmitter.emit = true;
		// Stops after 2 s; a second call inside that time schedules another stop, so the first one
		// ends emission early.
		Invoke ("HideDoneParticles", 2f);
	}

	void HideDoneParticles()
	{
		toolDoneParticle.particleEmitter.emit = false;
	}

	void HideStoryBoard()
	{
		//Hide Storyboard
		storyBoardPanel.SetActive (false);

		//Check for IAP purchase state
		if (PlayerPrefs.GetString ("com.prideto.fashionfiasco.levels") == "True") {
			//Set lock state in-app purchase success from the store
			Singleton<SoundManager>.Instance.PlayLevelFiveToolsUseSound(0);
		}
		else {
			// Unpurchased players see the parental gate 0.5 s after the storyboard closes, which
			// is what keeps the level locked.
			Invoke ("OpenStorePopUp", 0.5f);
		}	
	}

	//Level is locked, so open store popup to purchase the level
	void OpenStorePopUp()
	{
		NuttyParentalGate.GetComponent <TweenPosition> ().PlayForward ();
	}

	void ReverseChecklistWindowTween()
	{
		checkListWindow.GetComponent<TweenPosition>().PlayReverse();
	}
	
	//Actions after the cart wheel window - Wheel repairing done
	void CartWheelRepairingDone()
	{
		// The collider is turned off before the step logic so the finished tool cannot be used
		// again.
		wheelTool.collider.enabled = false;
		ToolsUtilizationDone ("wheel");

		//Set wheel of cart as repaired
		damagedWheel.SetActive (false);
		repairedWheel.SetActive (true);
	}
	
	//Actions after the cart glass window - Cart window repaired
	void CartGlassWindowRepaired()
	{
		windowTool.collider.enabled = false;
		ToolsUtilizationDone ("window");

		//Remove crack from cart window
		glassWindowCrack.SetActive (false);
	}
	
	//Actions after cleaning by towel
	void DirtRemoveDone()
	{
		towelTool.collider.enabled = false;
		ToolsUtilizationDone ("towel");
	}

	//An item from the color grid is selected
	public void ColorItemClicked(GameObject color) {
		
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		//Reset progress bar for color change
		pgBar.foregroundWidget.GetComponent<UISprite>().fillAmount = 0f;
		
		//Reset color tutorial
		handPaintPointer.SetActive(true);

		paintBrush.GetComponent <TweenAlpha>().PlayForward();

		// Each color button's name must be a whole number used as an index into colors, for
		// example "2" picks colors[2]; other names make int.Parse throw.
		cartRoof.GetComponent<UITexture>().color = colors[int.Parse(color.name)];
		//Update and reset alpha for transition
		// Near-zero alpha hides the new roof color so painting can fade it in; exactly zero is not
		// used.
		cartRoof.GetComponent<UITexture>().alpha = 0.001f;

		//Apply selected color to brush
		paintBrushColor.GetComponent<UISprite>().color = colors[int.Parse(color.name)];

		//Move down backet and appear tool grid
		colorsGrid.GetComponent <TweenPosition>().PlayReverse();
		toolsGrid.GetComponent <TweenPosition>().PlayForward();
	}

	//Checklist button clicked
	public void CheckListButtonClicked(GameObject checklistBtn)
	{
		//Play pop up sound
		Singleton<SoundManager>.Instance.PlayPopUpSound();

		//Tween forward checklist button
		checklistBtn.GetComponent<TweenRotation>().PlayForward();

		//Activate checklist player
		checkListWindow.SetActive (true);

		//Tween forward checklist window
		checkListWindowBase.GetComponent<TweenPosition>().PlayForward();
	}
	
	//Checklist panel cross button clicked
	public void CheckListCrossButtonClicked()
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		
		//Reset checklist window
		checkListWindowBase.GetComponent<TweenPosition>().ResetToBeginning();

		//Deactivate checklist window
		checkListWindow.SetActive (false);
	}
	
	//Storyboard cross button
	public void StoryboardCrossBtnClicked()
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();
		
		//Moving down the story board
		storyBoardBase.GetComponents<TweenPosition>()[1].PlayForward();
		
		// Waits 1 s for the storyboard's second TweenPosition (index 1) to finish, so the base
		// needs at least two of them.
		Invoke ("HideStoryBoard", 1f);
	}
	
	//Home button - back to Main Menu
	public void HomeBtnClicked()
	{
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.MainMenu);
	}
	
	//Done button - back to Level Map
	public void DoneBtnClicked()
	{
		// Unused assets are freed before returning to the map so this level's assets can be
		// unloaded.
		Resources.UnloadUnusedAssets();
		//Play button click sound
		Singleton<SoundManager>.Instance.PlayButtonClickSound();

		Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.MapScene);
	}
}
