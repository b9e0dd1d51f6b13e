/*
 * Runs the level 3 scene, where the character is cleaned and dressed with tools unlocked one at a
 * time in the order vacuum, shower, dryer, dress, shoe. Start logs analytics, shows the
 * storyboard, starts the blink loop, leaves only the vacuum clickable and syncs the dress, shoe
 * and minigame lists with GameManager. Each finished step goes through ToolsUtilizationDone, which
 * ticks the checklist and unlocks the next tool; the shoe step saves completion and shows the done
 * button. Timed steps use Invoke by method name, so renaming a target method breaks its schedule
 * without any error.
 */
using UnityEngine;
using System;

public class Level3Scene : BaseMenu
{

    /// <summary>
    /// Makes the Update refresh of the first minigame item happen once per scene load.
    /// </summary>
    bool isDressUnlocked=false;
    /// <summary>
    /// Pump frame index, advanced from 0 to 5 by ShowPumpAnimation; ShowOriginalCharacter relies on
    /// it still being 5 to hide the last frame.
    /// </summary>
    int index=0;

    public GameObject vaccumPumpTool,showerTool,dryerTool,dressTool,shoeTool;
    public GameObject vaccumPumpTick,showerTick,dryerTick,dressTick,shoeTick;
    public GameObject blinkEye;
    public GameObject[] pumpAnimFrames;
    public GameObject character;
    public Vector3 characterPos;
    public GameObject eyes,body,faceExpression,hairs,dress,shoes;
    public GameObject hairMud;
    public GameObject dressMud;
    public GameObject vaccumBtn;
    public GameObject tornDressSp;
    public GameObject dressSp;
    public GameObject dressGrid;
    public GameObject shoeGrid;
    public GameObject checklistButton,checklistParticles;
    public GameObject checkListWindow,checkListWindowBase;
    public GameObject storyBoardPanel;
    public GameObject storyBoardBase;
    public GameObject characterObj;
    public GameObject toolsGrid;

    public Vector3 pos;
    public GameObject toolDoneParticle,startParticle;
    public GameObject homeBtn,storeBtn,doneBtn;
    public GameObject shoeSp;
    public GameObject[] dressesList,shoesList,minigameItem;

	// Use this for initialization
	void Start ()
    {
        UniversalAnalytics.LogScreenView("Level 3");
        UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 3 Started", 1);

        // GetString returns an empty string for a missing key, so the first-time event fires once
        // per device.
        if (PlayerPrefs.GetString("IsLevel3UniqueUser") != "True")
        {
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 3 - First Time Played ", 1);
            PlayerPrefs.SetString("IsLevel3UniqueUser", "True");
            PlayerPrefs.Save();
        }
        
        SoundManager.Instance.PlayLevelThreeEnterSound();
        storyBoardPanel.SetActive(true);
        StarEyeBlinking();
		SetToolsInitialState();
		applyGameStateOnDecorationList (ref dressesList,GameManager.Instance.levelThreeDressesList);
		applyGameStateOnDecorationList (ref shoesList,GameManager.Instance.levelThreeShoesList);
		applyGameStateOnDecorationList (ref minigameItem,GameManager.Instance.LevelThreeMiniGameItem);

		GameManager.Instance.levelThreeDresses = dressesList;
		GameManager.Instance.levelThreeShoes = shoesList;
		GameManager.Instance.LevelThreeMiniGameToolItem = minigameItem;
	}

    void Update()
    {
        // Polled every frame because the flag can change while the scene is open.
        if(PlayerPrefs.GetString("01_dress")=="True" && !isDressUnlocked){
            minigameItem[0].GetComponent<LockUnlockItems>().applyUIChanges();
            isDressUnlocked = true;
        }
    }

	/// <summary>
	/// The other tools start at 0.3 alpha and without colliders until AnimationsOnToolDone enables
	/// each in turn.
	/// </summary>
	private void SetToolsInitialState(){
		vaccumPumpTool.collider.enabled=true;
		showerTool.collider.enabled=false;
		dryerTool.collider.enabled=false;
		dressTool.collider.enabled=false;
		shoeTool.collider.enabled=false;

		showerTool.GetComponent<UISprite>().alpha=0.3f;
		dryerTool.GetComponent<UISprite>().alpha=0.3f;
		dressTool.GetComponent<UISprite>().alpha=0.3f;
		shoeTool.GetComponent<UISprite>().alpha=0.3f;
	}

	/// <summary>
	/// Matches by index, so itemList must have at least dataArray.Length slots; null slots are
	/// skipped and their data goes unused. Each item takes its entry through makeClone, then
	/// updates its visuals.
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

    /// <summary>
    /// With HideBlinkEye this loops forever: the blink shows for 0.25 s, then hides for 3 s.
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

    /// <summary>
    /// Repeats every 0.5 s. Calls at 0.1, 0.6, 1.1, 1.6 and 2.1 s move index from 0 to 5, swapping
    /// the visible frame each time. The call at 2.6 s cancels the loop, releases the vacuum button,
    /// completes the pump step and shows the character 2 s later.
    /// </summary>
    void ShowPumpAnimation()
    {
        if (index < 5)
        {
            pumpAnimFrames[index].SetActive(false);
            pumpAnimFrames[++index].SetActive(true);
        }
        else
        {
            vaccumBtn.GetComponent<ToolController>().inUse = false;
            vaccumBtn.GetComponent<ToolController>().OnPress(false);
            SoundManager.Instance.StopInGameLoop();
            ToolsUtilizationDone("vaccumPump");
            CancelInvoke("ShowPumpAnimation");
            startParticle.particleEmitter.emit = true;
            Invoke("ShowOriginalCharacter", 2f);
        }
    }

    void ShowOriginalCharacter()
    {
        startParticle.particleEmitter.emit = false;
        pumpAnimFrames[index].SetActive(false);
        character.transform.localPosition = characterPos;
        character.SetActive(true);

        // Higher NGUI depth draws on top: body 6, features and clothes 7, blink, hair mud and torn
        // dress 8, dress mud 9, so the dirt covers the clean character.
        eyes.GetComponent<UISprite>().depth = 7;
        blinkEye.GetComponent<UISprite>().depth = 8;
        body.GetComponent<UITexture>().depth = 6;
        faceExpression.GetComponent<UISprite>().depth = 7;
        hairs.GetComponent<UISprite>().depth = 7;
        dress.GetComponent<UITexture>().depth = 7;
        shoes.GetComponent<UITexture>().depth = 7;

        dressMud.GetComponent<UISprite>().depth = 9;
        hairMud.GetComponent<UISprite>().depth = 8;
        tornDressSp.GetComponent<UITexture>().depth = 8;

        vaccumBtn.SetActive(true);

        ShowDoneParticles();
    }

    public void VaccumOnBtnCallback(){
		SoundManager.Instance.PlayPumpSound();
        InvokeRepeating("ShowPumpAnimation", 0.1f, 0.5f);
    }

    void HideChecklistParticles()
    {
        checklistParticles.particleEmitter.emit = false;
    }

    /// <summary>
    /// tool, when not null, becomes clickable and opaque; prevTool dims only if isFadeOut is true;
    /// the tick shows and the checklist particles stop after 1.5 s. A null tool ends the chain.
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

    /// <summary>
    /// Names must match exactly, and an unknown name does nothing. Shower and dryer delay the done
    /// particles by 1 s.
    /// </summary>
    void ToolsUtilizationDone(string toolName)
    {
        if (toolName == "vaccumPump")
        {
            AnimationsOnToolDone(showerTool, vaccumPumpTool, true, vaccumPumpTick);
			SoundManager.Instance.PlayLevelThreeToolsUseSound(1);
        }

        if (toolName == "shower")
        {
            AnimationsOnToolDone(dryerTool, showerTool, true, showerTick);
			SoundManager.Instance.PlayLevelThreeToolsUseSound(2);
            Invoke("ShowDoneParticles", 1f);
        }

        if (toolName == "dryer")
        {
            AnimationsOnToolDone(dressTool, dryerTool, true, dryerTick);
            Invoke("ShowDoneParticles", 1f);
        }

        if (toolName == "dress")
        {
            // isFadeOut is false, so the dress tool stays fully opaque.
            AnimationsOnToolDone(shoeTool,dressTool ,false, dressTick);
            ShowDoneParticles();
        }

        if (toolName == "shoe")
        {
            // Final step: nothing is unlocked and the level is saved as done.
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 3 Completed", 1);
            AnimationsOnToolDone(null, shoeTool, false, shoeTick);
            ShowDoneParticles();
            doneBtn.SetActive(true);
			SoundManager.Instance.PlayEndGameSound();
			PlayerPrefs.SetString("LevelThreeDone","True");
			PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Emission stops 2 s later through HideDoneParticles.
    /// </summary>
    void ShowDoneParticles()
    {
        toolDoneParticle.particleEmitter.emit = true;
        Invoke("HideDoneParticles", 2f);
    }
    
    void HideDoneParticles()
    {
        toolDoneParticle.particleEmitter.emit = false;
    }

    void HideStoryBoard()
    {
        storyBoardPanel.SetActive(false);
        toolsGrid.GetComponent<TweenPosition>().PlayForward();
    }

    void ReverseChecklistWindowTween()
    {
        checkListWindow.GetComponent<TweenPosition>().PlayReverse();
    }

    #region CALLBACKS
    /// <summary>
    /// A locked item opens the store and nothing else happens. Otherwise the texture loads from
    /// Resources by the clicked object's name, so names must match files under Level3/Dresses. The
    /// torn dress is swapped out, the grids slide and the dress step completes.
    /// </summary>
    public void DressItemClicked(GameObject dress)
    {
        LockUnlockItems clothItem = dress.GetComponent<LockUnlockItems>();
        SoundManager.Instance.PlayButtonClickSound();

        if (clothItem.isLocked)
        {
            MenuManager.Instance.PushMenu(GameManager.GameState.Store);
            return;
        }

        SoundManager.Instance.PlayFeedbackSound();
        tornDressSp.SetActive(false);
        dressSp.GetComponent<UITexture>().mainTexture = Resources.Load("Level3/Dresses/" + dress.name) as Texture;
        dressSp.GetComponent<UITexture>().MakePixelPerfect();
        dressSp.SetActive(true);

        dressGrid.GetComponent<TweenPosition>().PlayReverse();
        toolsGrid.GetComponent<TweenPosition>().PlayForward();
        ToolsUtilizationDone("dress");
    }

    /// <summary>
    /// Same flow as DressItemClicked, with textures from Level3/Shoes; the shoe step finishes the
    /// level.
    /// </summary>
    public void ShoeItemClicked(GameObject shoe)
    {
        LockUnlockItems clothItem = shoe.GetComponent<LockUnlockItems>();
        SoundManager.Instance.PlayButtonClickSound();

        if (clothItem.isLocked)
        {
            System.GC.Collect();
            MenuManager.Instance.PushMenu(GameManager.GameState.Store);
            return;
        }

        SoundManager.Instance.PlayFeedbackSound();
        shoeSp.GetComponent<UITexture>().mainTexture = Resources.Load("Level3/Shoes/" + shoe.name) as Texture;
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
        // Resetting lets the next open replay the slide from its start.
        checkListWindowBase.GetComponent<TweenPosition>().ResetToBeginning();
        checkListWindow.SetActive(false);
    }

    public void StoryboardCrossBtnClicked()
    {
		SoundManager.Instance.PlayButtonClickSound();
        // Uses the second TweenPosition on the storyboard base, its exit tween. HideStoryBoard runs
        // after 1 s so the exit tween can finish first.
        storyBoardBase.GetComponents<TweenPosition>()[1].PlayForward();
        Invoke("HideStoryBoard", 1f);
    }

    public void HomeBtnClicked()
    {
		SoundManager.Instance.PlayButtonClickSound();
        MenuManager.Instance.PopMenuToState(GameManager.GameState.MainMenu);
    }

    public void DoneBtnClicked()
    {
        // Releases unreferenced assets, such as textures loaded by the item clicks, before
        // returning to the map.
        Resources.UnloadUnusedAssets();
		SoundManager.Instance.PlayButtonClickSound();
        //changing game state to MapScene
        MenuManager.Instance.PopMenuToState(GameManager.GameState.MapScene);
    }

    #endregion
}
