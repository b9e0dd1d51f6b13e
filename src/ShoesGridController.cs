/*
 * Controls a shoes button. Dropping it on the collider named colName plays a pop-up sound, hides
 * its arrow, plays the shoes grid's tween forward and the tools grid's tween in reverse. On press,
 * a locked item cancels the press and opens the minigame pop-up with index 4, while an unlocked
 * one is raised to depth 7 and shows its arrow. Release disables dragging and returns the button
 * to depth 6.
 */
using UnityEngine;

public class ShoesGridController : MonoBehaviour {
	
	public GameObject shoeArrow;
	public GameObject colName;
	public GameObject shoesGrid;
	public GameObject toolsGrid;
	
	void OnTriggerEnter (Collider col)
	{	
		if(col.name == colName.name)
		{
			Singleton<SoundManager>.Instance.PlayPopUpSound();
			shoeArrow.SetActive(false);
			shoesGrid.GetComponent<TweenPosition>().PlayForward();
			toolsGrid.GetComponent<TweenPosition>().PlayReverse();
		}
	}
	
	public void ShoesPressed()
	{
		LockUnlockItems lockScript = transform.GetComponent<LockUnlockItems>();
		if(lockScript.isLocked)
		{
			transform.GetComponent<UIDragObject>().mPressed = false;
			transform.GetComponent<ToolController>().OnPress(false);
			Singleton<GameManager>.Instance.minigameLevelIndex = 4;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MinigamePopUp);
		}
		else
		{
			transform.GetComponent<UISprite>().depth = 7;
			shoeArrow.SetActive(true);
		}
	}
	
	public void ShoesReleased()
	{
		transform.GetComponent<UIDragObject>().enabled = false;
		transform.GetComponent<UISprite>().depth = 6;
		shoeArrow.SetActive(false);
	}
}
