/*
 * Controls a dresses button. Dropping it onto either of two named colliders plays a pop-up sound,
 * hides its arrow, plays the dress grid's tween forward and the tools grid's tween in reverse. On
 * press, LockUnlockItems decides what happens: a locked item opens the minigame pop-up with index
 * 2, and an unlocked one is raised to depth 8 and shows its arrow.
 */
using UnityEngine;

public class DressGridController : MonoBehaviour {
	
	public GameObject dressArrow;
	public GameObject colNameOne;
	public GameObject colNameTwo;
	public GameObject dressGrid;
	public GameObject toolsGrid;
	
	void OnTriggerEnter (Collider col)
	{	
		if(col.name == colNameOne.name || col.name == colNameTwo.name )
		{
			Singleton<SoundManager>.Instance.PlayPopUpSound();
			dressArrow.SetActive(false);
			dressGrid.GetComponent<TweenPosition>().PlayForward();
			toolsGrid.GetComponent<TweenPosition>().PlayReverse();
		}
	}

	public void DressesPressed()
	{
		LockUnlockItems lockScript = transform.GetComponent<LockUnlockItems>();
		if(lockScript.isLocked)
		{
			// Clearing mPressed and calling OnPress(false) end the press at once, so a locked item
			// is not dragged.
			transform.GetComponent<UIDragObject>().mPressed = false;
			transform.GetComponent<ToolController>().OnPress(false);
			Singleton<GameManager>.Instance.minigameLevelIndex = 2;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MinigamePopUp);
		}
		else
		{
			transform.GetComponent<UISprite>().depth = 8;
			dressArrow.SetActive(true);
		}
	}
	
	public void DressesReleased()
	{
		transform.GetComponent<UIDragObject>().enabled = false;
		transform.GetComponent<UISprite>().depth = 7;
		dressArrow.SetActive(false);
	}
}
