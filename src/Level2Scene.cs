/*
 * Runs the second level's dress-up sequence and follows the same pattern as Level1Scene. Start
 * logs analytics, shows the storyboard, starts the blink loop, dims the later tools and syncs the
 * dresses, shoes and mini-game items with GameManager. Tools open in the order hair brush, crown,
 * towel, dress, shoe. The crown step finishes through CrownPuzzleDone and the towel step through
 * DirtRemoveDone. The dress and shoe steps finish when the player picks an unlocked item from a
 * grid, which loads its texture from Resources by the item's name, while a locked item pushes the
 * Store menu instead. The shoe step saves LevelTwoDone and shows the done button.
 */
using UnityEngine;

public class Level2Scene : BaseMenu {

    public GameObject hairBrushTool;
    public GameObject crownTool;
    public GameObject towelTool;
    public GameObject dressTool;
    public GameObject shoeTool;

    public GameObject hairBrushTick;
    public GameObject crownTick;
    public GameObject towelTick;
    public GameObject dressTick;
    public GameObject shoeTick;

    public GameObject blinkEye;
    public GameObject faceExpression;
    public GameObject tornDressSp;
    public GameObject brokenCrown;
    public GameObject correctCrown;
    public GameObject dressSp;
    public GameObject shoeSp;
    public GameObject dressGrid;
    public GameObject shoeGrid;
    public GameObject checklistButton;
    public GameObject checklistParticles;
    public GameObject checkListWindow;
    public GameObject checkListWindowBase;
    public GameObject storyBoardPanel;
    public GameObject storyBoardBase;
    public GameObject character;
    public GameObject toolsGrid;
    public GameObject toolDoneParticle;
    public GameObject homeBtn;
    public GameObject storeBtn;
    public GameObject doneBtn;
    public GameObject[] dressesList;
    public GameObject[] shoesList;
    public GameObject[] minigameItem;

    /// <summary>
    /// Guards the one-time refresh of the bonus item in Update once the PlayerPrefs flag "01_towel"
    /// reads "True".
    /// </summary>
    private bool isTowelUnlocked;

    private void Start() {
        UniversalAnalytics.LogScreenView("Level 2");
        UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 2 Started", 1);

        // Check for new users to level 2
        if (PlayerPrefs.GetString("IsLevel2UniqueUser") != "True") {
            // The key is stored right after logging, so this event fires only until the key
            // exists, while the "Started" event fires on every entry.
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 2 - First Time Played ", 1);
            PlayerPrefs.SetString("IsLevel2UniqueUser", "True");
            PlayerPrefs.Save();
        }

        Singleton<SoundManager>.Instance.PlayLevelTwoEnterSound();
        storyBoardPanel.SetActive(true);

        StarEyeBlinking();
        SetToolsInitialState();
        // Each list is synced with its saved GameManager counterpart before the scene arrays are
        // written back below. dressesList, shoesList and minigameItem each need at least as many
        // slots as their data arrays.
        applyGameStateOnDecorationList(ref dressesList, Singleton<GameManager>.Instance.levelTwoDressesList);
        applyGameStateOnDecorationList(ref shoesList, Singleton<GameManager>.Instance.levelTwoShoesList);
        applyGameStateOnDecorationList(ref minigameItem, Singleton<GameManager>.Instance.LevelTwoMiniGameItem);

        Singleton<GameManager>.Instance.levelTwoDresses = dressesList;
        Singleton<GameManager>.Instance.levelTwoShoes = shoesList;
        Singleton<GameManager>.Instance.LevelTwoMiniGameToolItem = minigameItem;
    }

    private void Update() {
        // Unlock bonus item
        if (PlayerPrefs.GetString("01_towel") == "True" && !isTowelUnlocked) {
            // Polled every frame, so a flag written elsewhere while this scene is open takes
            // effect. minigameItem[0] must be non-null.
            minigameItem[0].GetComponent<LockUnlockItems>().applyUIChanges();
            isTowelUnlocked = true;
        }
    }

    // Set Tools initial state
    private void SetToolsInitialState() {
        // Only the hair brush starts clickable. The other four are disabled and dimmed to 0.3
        // alpha until the chain in ToolsUtilizationDone enables them.
        hairBrushTool.collider.enabled = true;
        crownTool.collider.enabled = false;
        towelTool.collider.enabled = false;
        dressTool.collider.enabled = false;
        shoeTool.collider.enabled = false;

        crownTool.GetComponent<UISprite>().alpha = 0.3f;
        towelTool.GetComponent<UISprite>().alpha = 0.3f;
        dressTool.GetComponent<UISprite>().alpha = 0.3f;
        shoeTool.GetComponent<UISprite>().alpha = 0.3f;
    }

    // Change the game objects according to the game state
    private void applyGameStateOnDecorationList(ref GameObject[] gameObjects, LockUnlockItems[] dataArray) {
        // Iterates by dataArray length and skips null scene slots. Each item receives its saved
        // data through makeClone, then applyUIChanges updates its visuals.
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
        // A 0.25 s blink followed by a 3 s pause, repeated through name-based Invoke. Renaming
        // either method breaks the loop.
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
    private void AnimationsOnToolDone(GameObject tool, GameObject prevTool, bool isFadeOut, GameObject toolTick) {
        // Unlike Level 1, dimming the finished tool is optional here: with isFadeOut false,
        // prevTool keeps its current alpha. The next tool, when non-null, gets its collider and
        // full alpha.
        Singleton<SoundManager>.Instance.PlaySparkleSound();
        if (tool != null) {
            tool.collider.enabled = true;
            tool.GetComponent<UISprite>().alpha = 1.0f;
        }
        if (isFadeOut) {
            prevTool.GetComponent<UISprite>().alpha = 0.3f;
        }
        toolTick.SetActive(true);
        checklistButton.GetComponent<TweenRotation>().PlayForward();
        checklistParticles.particleEmitter.emit = true;
        // Particles stop 1.5 s later. Overlapping calls each schedule their own stop.
        Invoke("HideChecklistParticles", 1.5f);
    }

    // Called when a tool usage is complete
    private void ToolsUtilizationDone(string toolName) {
        // hairBrush
        if (toolName == "hairBrush") {
            // The branches are independent checks on the tool name, and a name that matches none
            // of them does nothing.
            AnimationsOnToolDone(crownTool, hairBrushTool, true, hairBrushTick);
            ShowDoneParticles();
        }

        // Crown Tool
        if (toolName == "crown") {
            // No ShowDoneParticles call here, because CrownPuzzleDone schedules the particles
            // itself 1 s later.
            AnimationsOnToolDone(towelTool, crownTool, true, crownTick);
            Singleton<SoundManager>.Instance.PlayLevelTwoToolsUseSound(2);
        }

        // Towel Tool
        if (toolName == "towel") {
            AnimationsOnToolDone(dressTool, towelTool, true, towelTick);
            ShowDoneParticles();
        }

        // Dress Tool
        if (toolName == "dress") {
            // Passing false leaves the dress tool at full alpha after use, unlike the earlier
            // tools.
            AnimationsOnToolDone(shoeTool, dressTool, false, dressTick);
            ShowDoneParticles();
        }

        // Shoe Tool
        if (toolName == "shoe") {
            UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Level 2 Completed", 1);
            // shoeTool is passed as both the next and the previous tool with no fade, so the tool
            // just used ends with its collider enabled and alpha at 1.0.
            AnimationsOnToolDone(shoeTool, shoeTool, false, shoeTick);
            ShowDoneParticles();
            doneBtn.SetActive(true);
            Singleton<SoundManager>.Instance.PlayEndGameSound();
            // Saved at once, so the level counts as done even before the done button is pressed.
            PlayerPrefs.SetString("LevelTwoDone", "True");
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
        // Unlike Level 1, the character slides in with its own TweenPosition rather than being
        // activated.
        storyBoardPanel.SetActive(false);
        Singleton<SoundManager>.Instance.PlayLevelTwoToolsUseSound(0);
        character.GetComponent<TweenPosition>().PlayForward();
        toolsGrid.GetComponent<TweenPosition>().PlayForward();
    }

    // Reverse checklist window tween
    private void ReverseChecklistWindowTween() {
        // Plays the checklist window's own TweenPosition backwards. This is a different tween from
        // the one on checkListWindowBase that the open and close buttons use.
        checkListWindow.GetComponent<TweenPosition>().PlayReverse();
    }

    // When Dirt is removed from character
    private void DirtRemoveDone() {
        // Routes dirt removal into the towel step of the chain, which enables the dress tool.
        ToolsUtilizationDone("towel");
    }

    // Called when dress item is clicked
    public void DressItemClicked(GameObject dress) {
        // The clicked item's isLocked flag decides between opening the store and wearing the
        // dress.
        LockUnlockItems clothItem = dress.GetComponent<LockUnlockItems>();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        if (clothItem.isLocked) {
            // Pushes the Store menu on top of this level.
            Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.Store);
        } else {
            Singleton<SoundManager>.Instance.PlayFeedbackSound();
            // Hides the torn dress so that only the chosen one shows.
            tornDressSp.SetActive(false);
            // The path is built from the GameObject's name: an item named Dress3 loads
            // Level2/Dresses/Dress3. If no Texture exists there, the cast gives null and
            // mainTexture is cleared.
            dressSp.GetComponent<UITexture>().mainTexture = Resources.Load("Level2/Dresses/" + dress.name) as Texture;
            dressSp.GetComponent<UITexture>().MakePixelPerfect();
            dressSp.SetActive(true);
            // The dress grid slides away and the tool grid slides back in before the step is
            // recorded.
            dressGrid.GetComponent<TweenPosition>().PlayReverse();
            toolsGrid.GetComponent<TweenPosition>().PlayForward();
            ToolsUtilizationDone("dress");
        }
    }

    // Called when shoe item is clicked
    public void ShoeItemClicked(GameObject shoe) {
        LockUnlockItems clothItem = shoe.GetComponent<LockUnlockItems>();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        if (clothItem.isLocked) {
            Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.Store);
        } else {
            Singleton<SoundManager>.Instance.PlayFeedbackSound();
            // Loads by name under Level2/Shoes in the same way, then sets the widget's alpha to
            // 1.0 to show the chosen shoe.
            shoeSp.GetComponent<UITexture>().mainTexture = Resources.Load("Level2/Shoes/" + shoe.name) as Texture;
            shoeSp.GetComponent<UITexture>().MakePixelPerfect();
            shoeSp.GetComponent<UITexture>().alpha = 1.0f;
            shoeGrid.GetComponent<TweenPosition>().PlayReverse();
            toolsGrid.GetComponent<TweenPosition>().PlayForward();
            ToolsUtilizationDone("shoe");
        }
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
        // Resetting the tween before hiding makes the next open slide in from its start position.
        checkListWindowBase.GetComponent<TweenPosition>().ResetToBeginning();
        checkListWindow.SetActive(false);
    }

    // Called when storyboard cross btn is clicked
    public void StoryboardCrossBtnClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        // Uses the second TweenPosition on storyBoardBase, so at least two must exist.
        // HideStoryBoard runs 1 s later, once the slide-out has played.
        storyBoardBase.GetComponents<TweenPosition>()[1].PlayForward();
        Invoke("HideStoryBoard", 1);
    }

    // Called when Crown puzzle is done by the user
    public void CrownPuzzleDone() {
        // The collider is turned off first so the crown tool cannot be used again.
        // ToolsUtilizationDone then enables the towel tool.
        crownTool.collider.enabled = false;
        ToolsUtilizationDone("crown");
        brokenCrown.GetComponent<TweenScale>().PlayForward();
        correctCrown.SetActive(true);
        // The done particles are invoked by name 1 s later, while the broken crown's scale tween
        // plays.
        Invoke("ShowDoneParticles", 1);
    }

    // Show home scene when home button is clicked
    public void HomeBtnClicked() {
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.MainMenu);
    }

    // Show map scene when done btn is clicked
    public void DoneBtnClicked() {
        // Releases assets that are no longer referenced, such as textures swapped out by the dress
        // and shoe pickers, before moving to the map.
        Resources.UnloadUnusedAssets();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.MapScene);
    }
}
