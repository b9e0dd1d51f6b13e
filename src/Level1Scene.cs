/*
 * Runs the first level's treatment sequence. Start logs analytics, shows the storyboard, starts
 * the eye-blink loop, dims every tool but the first and syncs the mini-game items with
 * GameManager's stored state. Closing the storyboard reveals the character and slides in the tool
 * grid. Each finished tool goes through ToolsUtilizationDone, which ticks it on the checklist and
 * enables the next one, so tools open strictly in the order magic bottle, tweezer, syrup bottle,
 * pimple stick, magic stick. Finishing the last one saves LevelOneDone to PlayerPrefs and shows
 * the done button, which leads to the map.
 */
using UnityEngine;

public class Level1Scene : BaseMenu {

    public GameObject magicBottleTool;
    public GameObject tweezerTool;
    public GameObject syrupBottleTool;
    public GameObject pimpleStickTool;
    public GameObject magicStickTool;

    public GameObject magicBottleTick;
    public GameObject tweezerTick;
    public GameObject syrupBottleTick;
    public GameObject pimpleStickTick;
    public GameObject magicStickTick;

    public GameObject blinkEye;
    public GameObject faceExpression;
    public GameObject checklistButton;
    public GameObject checklistParticles;
    public GameObject checkListWindow;
    public GameObject checkListWindowBase;
    public GameObject storyBoardPanel;
    public GameObject storyBoardBase;
    public GameObject character;
    public GameObject toolsGrid;
    public GameObject startParticle;
    public GameObject toolDoneParticle;
    public GameObject homeBtn;
    public GameObject storeBtn;
    public GameObject doneBtn;
    public GameObject[] minigameItem;

    /// <summary>
    /// Set once the bonus unlock has been applied, so Update refreshes the item only on the first
    /// frame the PlayerPrefs flag reads "True" and not on every frame after.
    /// </summary>
    private bool isMagicStickUnlocked;

    private void Start() {
        UniversalAnalytics.LogScreenView("Level 1");
        UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 1 Started", 1);

        // Check for new users to level 1
        if (PlayerPrefs.GetString("IsLevel1UniqueUser") != "True") {
            // The key is set and saved right after logging, so this first-time event fires only
            // until the key is stored, while the "Started" event above fires on every entry.
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 1 - First Time Played ", 1);
            PlayerPrefs.SetString("IsLevel1UniqueUser", "True");
            PlayerPrefs.Save();
        }

        Singleton<SoundManager>.Instance.PlayLevelOneEnterSound();
        storyBoardPanel.SetActive(true);

        // Starts a self-rescheduling Invoke loop between StarEyeBlinking and HideBlinkEye that
        // runs for as long as this object lives.
        StarEyeBlinking();
        SetToolsInitialState();
        // Order matters: the scene objects are first updated from GameManager's saved items, and
        // only then is this array handed back to GameManager, so later code works on this scene's
        // objects.
        applyGameStateOnDecorationList(ref minigameItem, Singleton<GameManager>.Instance.LevelOneMiniGameItem);
        Singleton<GameManager>.Instance.LevelOneMiniGameToolItem = minigameItem;
    }

    private void Update() {
        // Unlock bonus item
        if (PlayerPrefs.GetString("01_magicStick") == "True" && !isMagicStickUnlocked) {
            // Polled every frame, so a flag written elsewhere while this scene is open takes
            // effect without reloading. minigameItem[0] must be the bonus item and non-null.
            minigameItem[0].GetComponent<LockUnlockItems>().applyUIChanges();
            isMagicStickUnlocked = true;
        }
    }

    // Set Tools initial state
    private void SetToolsInitialState() {
        // Only the first tool is clickable at start. The rest have their colliders off and are
        // dimmed to 0.3 alpha until AnimationsOnToolDone enables them one at a time.
        magicBottleTool.collider.enabled = true;
        tweezerTool.collider.enabled = false;
        syrupBottleTool.collider.enabled = false;
        pimpleStickTool.collider.enabled = false;
        magicStickTool.collider.enabled = false;

        tweezerTool.GetComponent<UISprite>().alpha = 0.3f;
        syrupBottleTool.GetComponent<UISprite>().alpha = 0.3f;
        pimpleStickTool.GetComponent<UISprite>().alpha = 0.3f;
        magicStickTool.GetComponent<UISprite>().alpha = 0.3f;
    }

    // Change the game objects according to the game state
    private void applyGameStateOnDecorationList(ref GameObject[] gameObjects, LockUnlockItems[] dataArray) {
        // Loops over dataArray's length, so gameObjects needs at least that many slots, and null
        // slots are skipped. Each scene item gets its saved counterpart by reference through
        // makeClone, then applyUIChanges refreshes how it looks.
        for (int i = 0; i < dataArray.Length; i++) {
            // When users come from Store
            if (gameObjects[i] != null) {
                LockUnlockItems item = gameObjects[i].GetComponent<LockUnlockItems>();
                item.makeClone(ref dataArray[i]);
                item.applyUIChanges();
            }
        }
    }

    // Star eye blink
    private void StarEyeBlinking() {
        blinkEye.SetActive(true);
        // Invoke finds methods by name, so renaming HideBlinkEye or StarEyeBlinking quietly stops
        // the loop. The eye shows for 0.25 s and stays hidden for 3 s, which gives one blink every
        // 3.25 s.
        Invoke("HideBlinkEye", 0.25f);
    }

    private void HideBlinkEye() {
        blinkEye.SetActive(false);
        Invoke("StarEyeBlinking", 3);
    }

    // Hide checklist particles
    private void HideChecklistParticles() {
        checklistParticles.particleEmitter.emit = false;
    }

    // Tools animations on tools done
    private void AnimationsOnToolDone(GameObject tool, GameObject prevTool, GameObject toolTick) {
        // tool is the next tool to unlock and is null on the last step. prevTool is dimmed back to
        // 0.3 alpha but keeps its collider. toolTick marks the checklist entry.
        Singleton<SoundManager>.Instance.PlaySparkleSound();
        if (tool != null) {
            tool.collider.enabled = true;
            tool.GetComponent<UISprite>().alpha = 1.0f;
        }

        prevTool.GetComponent<UISprite>().alpha = 0.3f;
        toolTick.SetActive(true);
        checklistButton.GetComponent<TweenRotation>().PlayForward();
        checklistParticles.particleEmitter.emit = true;
        // Checklist particles run for 1.5 s. A second call inside that window schedules another
        // HideChecklistParticles and does not extend the first one.
        Invoke("HideChecklistParticles", 1.5f);
    }

    // Called when a tool usage is complete
    private void ToolsUtilizationDone(string toolName) {
        // Magic bottle
        if (toolName == "magicBottle") {
            // Each branch hands on the next tool in the chain, so these calls set the unlock
            // order. A name that matches no branch does nothing.
            AnimationsOnToolDone(tweezerTool, magicBottleTool, magicBottleTick);
            Singleton<SoundManager>.Instance.PlayLevelOneToolsUseSound(1);
            ShowDoneParticles();
        }

        // Tweezer
        if (toolName == "tweezer") {
            AnimationsOnToolDone(syrupBottleTool, tweezerTool, tweezerTick);
            ShowDoneParticles();
        }

        // Syrup bottle
        if (toolName == "syrupBottle") {
            AnimationsOnToolDone(pimpleStickTool, syrupBottleTool, syrupBottleTick);
            ShowDoneParticles();
            // After the syrup step the blinking-eye sprite is swapped, and MakePixelPerfect
            // resizes the widget to the new sprite's native size.
            blinkEye.GetComponent<UISprite>().spriteName = "eyes_blink";
            blinkEye.GetComponent<UISprite>().MakePixelPerfect();
            Singleton<SoundManager>.Instance.PlayLevelOneToolsUseSound(3);
        }

        // Pimpled Stick
        if (toolName == "pimpleStick") {
            AnimationsOnToolDone(magicStickTool, pimpleStickTool, pimpleStickTick);
            ShowDoneParticles();
        }

        // Magic Stick
        if (toolName == "magicStick") {
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 1 Completed", 1);
            // The next tool is null because the magic stick is last, so nothing further is
            // enabled.
            AnimationsOnToolDone(null, magicStickTool, magicStickTick);
            ShowDoneParticles();
            doneBtn.SetActive(true);
            Singleton<SoundManager>.Instance.PlayEndGameSound();
            Singleton<SoundManager>.Instance.PlayDoneSound();
            // Saved at once, so completion is kept even if the player leaves before pressing the
            // done button.
            PlayerPrefs.SetString("LevelOneDone", "True");
            PlayerPrefs.Save();
        }
    }

    // Show rainbow particles
    private void ShowDoneParticles() {
        toolDoneParticle.particleEmitter.emit = true;
        Invoke("HideDoneParticles", 2.0f);
    }

    private void HideDoneParticles() {
        toolDoneParticle.particleEmitter.emit = false;
    }

    // Hide storyboard
    private void HideStoryBoard() {
        // Start particles run for 2.2 s. HideStartParticle then stops them and plays the first
        // tool sound.
        startParticle.particleEmitter.emit = true;
        storyBoardPanel.SetActive(false);
        Singleton<SoundManager>.Instance.PlayGirlCryingSound();
        character.SetActive(true);
        toolsGrid.GetComponent<TweenPosition>().PlayForward();
        Invoke("HideStartParticle", 2.2f);
    }

    // Hide start particles
    private void HideStartParticle() {
        startParticle.particleEmitter.emit = false;
        Singleton<SoundManager>.Instance.PlayLevelOneToolsUseSound(0);
    }

    // Show sad face expression
    private void ShowSadFaceExpression() {
        // The face sprite is swapped by name, and the next line resizes the widget to match it.
        faceExpression.GetComponent<UISprite>().spriteName = "face_sad_expression";
        faceExpression.GetComponent<UISprite>().MakePixelPerfect();
    }

    // Called when checklist btn is clicked
    public void CheckListButtonClicked(GameObject checklistBtn) {
        Singleton<SoundManager>.Instance.PlayPopUpSound();
        // checklistBtn is the button passed in by the UI event, which need not be the
        // checklistButton field.
        checklistBtn.GetComponent<TweenRotation>().PlayForward();
        checkListWindow.SetActive(true);
        checkListWindowBase.GetComponent<TweenPosition>().PlayForward();
    }

    // Called when cross btn of checklist is clicked
    public void CheckListCrossButtonClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        // Resetting the window-base tween before hiding it makes the next open slide in from its
        // starting position again.
        checkListWindowBase.GetComponent<TweenPosition>().ResetToBeginning();
        checkListWindow.SetActive(false);
    }

    // Called when storyboard cross btn is clicked
    public void StoryboardCrossBtnClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        // Uses the second TweenPosition on storyBoardBase, so that object needs at least two.
        // HideStoryBoard runs 1 s later, after the slide-out.
        storyBoardBase.GetComponents<TweenPosition>()[1].PlayForward();
        Invoke("HideStoryBoard", 1);
    }

    // Show home scene when home button is clicked
    public void HomeBtnClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.MainMenu);
    }

    // Show map scene when done btn is clicked
    public void DoneBtnClicked() {
        // Frees assets that nothing references any more before moving to the map scene.
        Resources.UnloadUnusedAssets();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.MapScene);
    }
}
