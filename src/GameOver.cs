using UnityEngine;

public class GameOver : BaseMenu {

    public GameObject basePopUp;

    // Called when Home button is clicked
    public void HomeButtonClicked() {
        // Returns straight to the main menu state, unwinding every menu above it.
        Singleton<MenuManager>.Instance.PopMenuToState(GameManager.GameState.MainMenu);
    }

    // Called when Redo button is clicked
    public void RedoButtonClicked() {
        // Pops this popup first so the peek below sees the level under it, then returns to that
        // state.
        Singleton<MenuManager>.Instance.PopMenu();
        Singleton<MenuManager>.Instance.PopMenuToState(Singleton<MenuManager>.Instance.NavigationStackPeek());    
    }
}
