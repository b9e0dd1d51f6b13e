/*
 * Runs the level 4 scene on the same pattern as level 3: a storyboard, a blinking eye and a
 * checklist of tools unlocked one at a time, here in the order powder, shower, dryer, crown, shoe.
 * Start syncs the shoe and minigame item lists with GameManager, and Update refreshes the first
 * minigame item once its PlayerPrefs flag is set. Each step passes through ToolsUtilizationDone.
 * The crown step is reached through CrownDirtDone, and the shoe step through ShoeItemClicked,
 * which records the level as done.
 */
using UnityEngine;

public class Level4Scene : BaseMenu
{
	/// <summary>
	/// Makes the crown item's UI refresh in Update happen only once per scene load.
	/// </summary>
	bool isCrownUnlocked = false;
    public GameObject powderTool, showerTool, dryerTool, crownTool, shoeTool;
    public GameObject powderTick, showerTick, dryerTick, crownTick, shoeTick;
    public GameObject blinkEye;
    public GameObject dirtyCrown;
    public GameObject faceExpression; 
    public GameObject crown;
    public GameObject shoeSp;
    public GameObject shoeGrid;
    public GameObject checklistButton, checklistParticles;
    public GameObject checkListWindow, checkListWindowBase;
    public GameObject storyBoardPanel;
    public GameObject storyBoardBase;
    public GameObject character;
    public GameObject toolsGrid;
    public GameObject toolDoneParticle;
    public GameObject homeBtn, storeBtn, doneBtn;
    public GameObject[] shoesList, minigameItem;

	// Use this for initialization
	void Start () 
    {
        UniversalAnalytics.LogScreenView("Level 4");
        UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 4 Started", 1);

        if (PlayerPrefs.GetString("IsLevel4UniqueUser") != "True")
        {
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 4 - First Time Played ", 1);
            PlayerPrefs.SetString("IsLevel4UniqueUser", "True");
            PlayerPrefs.Save();
        }
        
        SoundManager.Instance.PlayLevelFourEnterSound();
        storyBoardPanel.SetActive(true);
        StarEyeBlinking();
		SetToolsInitialState();
        applyGameStateOnDecorationList (ref shoesList,GameManager.Instance.levelFourShoesList);
		applyGameStateOnDecorationList (ref minigameItem,GameManager.Instance.LevelFourMiniGameItem);

		GameManager.Instance.levelFourShoes = shoesList;
		GameManager.Instance.LevelFourMiniGameToolItem = minigameItem;
	}

	void Update()
	{
		// Polled each frame because the flag can be set while the scene runs.
		if(PlayerPrefs.GetString("01_crown")=="True" && !isCrownUnlocked){
			minigameItem[0].GetComponent<LockUnlockItems>().applyUIChanges();
			isCrownUnlocked = true;
		}
	}

	#region INITIALIZATIONS

	/// <summary>
	/// Only the powder tool starts clickable; the rest are dimmed to 0.3 alpha and get their
	/// colliders back one by one.
	/// </summary>
	private void SetToolsInitialState()
	{
		powderTool.collider.enabled=true;
		showerTool.collider.enabled=false;
		dryerTool.collider.enabled=false;
		crownTool.collider.enabled=false;
		shoeTool.collider.enabled=false;

		showerTool.GetComponent<UISprite>().alpha=0.3f;
		dryerTool.GetComponent<UISprite>().alpha=0.3f;
		crownTool.GetComponent<UISprite>().alpha=0.3f;
		shoeTool.GetComponent<UISprite>().alpha=0.3f;
	}

	/// <summary>
	/// Index-matched copy of saved lock data: itemList needs at least dataArray.Length slots, and
	/// null slots are skipped.
	/// </summary>
	private void applyGameStateOnDecorationList(ref GameObject[] itemList, LockUnlockItems[] dataArray){

        for (int i = 0; i < dataArray.Length; i++)
        {
            if (itemList[i] != null)
            {
                LockUnlockItems item = itemList[i].GetComponent<LockUnlockItems>();
                item.makeClone(ref dataArray[i]);
                item.applyUIChanges();
            }
        }
	}

	#endregion

    #region BLINK_EYE

    /// <summary>
    /// Blink cycle: shown for 0.25 s, hidden for 3 s, repeating through the two Invoke calls.
    /// </summary>
    void StarEyeBlinking()
    {
        blinkEye.SetActive(true);
        Invoke("HideBlinkEye", 0.25f);
    }

    void HideBlinkEye()
    {
        blinkEye.SetActive(false);
        Invoke("StarEyeBlinking", 3);
    }

    #endregion

    #region OTHER_METHODS

    void HideChecklistParticles()
    {
        checklistParticles.particleEmitter.emit = false;
    }

    /// <summary>
    /// tool, if given, becomes clickable and opaque; prevTool dims when isFadeOut is true; the tick
    /// shows and the checklist particles stop after 1.5 s.
    /// </summary>
    void AnimationsOnToolDone(GameObject tool, GameObject prevTool, bool isFadeOut, GameObject toolTick)
    {
		SoundManager.Instance.PlaySparkleSound();
		if (tool != null)
        {
            tool.collider.enabled = true;
            tool.GetComponent<UISprite>().alpha = 1;
        }

        if (isFadeOut)
        {
            prevTool.GetComponent<UISprite>().alpha = 0.3f;
        }

        toolTick.SetActive(true);
        checklistButton.GetComponent<TweenRotation>().PlayForward();
        checklistParticles.particleEmitter.emit = true;
        Invoke("HideChecklistParticles", 1.5f);
    }
    #endregion

	#region CALLBACKS

	void ToolsUtilizationDone(string toolName)
	{
		if (toolName == "powder")
		{
			AnimationsOnToolDone(showerTool, powderTool, true, powderTick);
            // Done particles are held back 4 s after the powder step, against 1 s for shower and
            // dryer.
            Invoke("ShowDoneParticles", 4f);
			SoundManager.Instance.PlayLevelFourToolsUseSound(1);

		}

		if (toolName == "shower")
		{
			AnimationsOnToolDone(dryerTool, showerTool, true, showerTick);
			SoundManager.Instance.PlayLevelFourToolsUseSound(2);
			Invoke("ShowDoneParticles",1f);
		}

		if (toolName == "dryer")
		{
			AnimationsOnToolDone(crownTool, dryerTool, true, dryerTick);
            Invoke("ShowDoneParticles", 1f);
		}

		if (toolName == "crown")
		{
			// The crown tool is dimmed and, unlike the others, also loses its collider, so it
			// cannot be used again after its step.
			AnimationsOnToolDone(shoeTool,crownTool,true , crownTick);
			crownTool.collider.enabled = false;
			ShowDoneParticles();
		}

		if (toolName == "shoe")
		{
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 4 Completed", 1);
            // A null tool ends the chain; completion is saved under "LevelFourDone".
            AnimationsOnToolDone(null, shoeTool, false, shoeTick);
			ShowDoneParticles();
			doneBtn.SetActive(true);
			SoundManager.Instance.PlayEndGameSound();
			PlayerPrefs.SetString("LevelFourDone","True");
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// Particles here stop after 1 s, not the 2 s used in level 3.
	/// </summary>
	void ShowDoneParticles()
	{
		toolDoneParticle.particleEmitter.emit = true;
			Invoke("HideDoneParticles",1f);
	}
	
	void HideDoneParticles()
	{
		toolDoneParticle.particleEmitter.emit = false;
	}

    /// <summary>
    /// Runs 1 s after the storyboard close button and slides in the character as well as the tool
    /// grid.
    /// </summary>
    void HideStoryBoard()
    {
        storyBoardPanel.SetActive(false);
        character.GetComponent<TweenPosition>().PlayForward();
        toolsGrid.GetComponent<TweenPosition>().PlayForward();
    }
    
    void ReverseChecklistWindowTween()
    {
        checkListWindow.GetComponent<TweenPosition>().PlayReverse();
    }

    /// <summary>
    /// MakePixelPerfect resizes the sprite to the new sprite's native size.
    /// </summary>
    void ShowSmilyFace()
    {
        faceExpression.GetComponent<UISprite>().spriteName = "face_simple_expression";
        faceExpression.GetComponent<UISprite>().MakePixelPerfect();
   }

    #endregion

    #region CALLBACKS

    /// <summary>
    /// Locked shoes open the store. Otherwise the face switches to the plain expression, the
    /// texture loads from Level4/Shoes by the object's name, the shoe grid slides out and the shoe
    /// step completes the level.
    /// </summary>
    public void ShoeItemClicked(GameObject shoe)
    {
		LockUnlockItems clothItem = shoe.GetComponent<LockUnlockItems> ();
        SoundManager.Instance.PlayButtonClickSound();

       if(clothItem.isLocked){
			System.GC.Collect ();
			MenuManager.Instance.PushMenu (GameManager.GameState.Store);
			return;
		}

       SoundManager.Instance.PlayFeedbackSound();
		ShowSmilyFace();
       shoeSp.GetComponent<UITexture>().mainTexture = Resources.Load("Level4/Shoes/" + shoe.name) as Texture;
        shoeSp.GetComponent<UITexture>().MakePixelPerfect();
        shoeSp.GetComponent<UITexture>().alpha = 1;

       shoeGrid.GetComponent<TweenPosition>().PlayReverse();
       toolsGrid.GetComponent<TweenPosition>().PlayForward();
       ToolsUtilizationDone("shoe");

    }

    public void CheckListButtonClicked(GameObject checklistBtn)
    {
		SoundManager.Instance.PlayPopUpSound();
        checklistBtn.GetComponent<TweenRotation>().PlayForward();
        checkListWindow.SetActive(true);
       checkListWindowBase.GetComponent<TweenPosition>().PlayForward();
    }

    public void CheckListCrossButtonClicked()
    {
		SoundManager.Instance.PlayButtonClickSound();
        checkListWindowBase.GetComponent<TweenPosition>().ResetToBeginning();
        checkListWindow.SetActive(false);
    }

    /// <summary>
    /// Plays the second TweenPosition on the storyboard base and hides the panel after 1 s.
    /// </summary>
    public void StoryboardCrossBtnClicked()
    {
		SoundManager.Instance.PlayButtonClickSound();
        storyBoardBase.GetComponents<TweenPosition>()[1].PlayForward();
        Invoke("HideStoryBoard", 1f);
    }

	/// <summary>
	/// Completes the crown step, plays the dirty crown's scale tween and shows the clean crown.
	/// </summary>
	public void CrownDirtDone()
	{
		ToolsUtilizationDone("crown");
        dirtyCrown.GetComponent<TweenScale>().PlayForward();
		crown.SetActive(true);
	}

    public void HomeBtnClicked()
    {
		SoundManager.Instance.PlayButtonClickSound();
        MenuManager.Instance.PopMenuToState(GameManager.GameState.MainMenu);
    }

    public void DoneBtnClicked()
    {
        // Releases unreferenced assets, such as loaded shoe textures, before returning to the map.
        Resources.UnloadUnusedAssets();
		SoundManager.Instance.PlayButtonClickSound();
        //changing game state to MapScene
        MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScene);
    }
    #endregion
}
