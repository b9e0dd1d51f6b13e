using UnityEngine;

/// <summary>
/// Popup shown over a paused game; closing it clears the pause and pops this menu.
/// </summary>
public class FeedBack : BaseMenu {

    public GameObject basePopUp;

    // Open the store page for rating
    public void FeedbackYesButtonClicked() {
        UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_NETWORKING, Constants.GA_ACTION_TYPE_SHARE, "Rate Us", 1);
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
        Application.OpenURL(string.Empty);
    }

    // Closes the feedback popup
    public void FeedbackNoButtonClicked() {
        FeedbackCrossButtonClicked();
    }

    // Close button is clicked from Feedback popup screen
    public void FeedbackCrossButtonClicked() {
        // The hide runs only after the reverse scale tween finishes, so the popup shrinks before
        // the menu is popped.
        basePopUp.GetComponent<TweenScale>().AddOnFinished(HideFeedbackPopup);
        basePopUp.GetComponent<TweenScale>().PlayReverse();
        Singleton<SoundManager>.Instance.PlayButtonClickSound();
    }

    // Hide feedback popup
    private void HideFeedbackPopup() {
        Singleton<GameManager>.Instance.isPaused = false;
        Singleton<MenuManager>.Instance.PopMenu();
    }
}
