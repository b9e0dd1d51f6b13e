/*
 * Opens the crown cleaning window once this dragged tool touches its target, and gates the tool
 * behind a lock. CrownPressed sends a locked tool to the minigame pop-up, or shows the arrow and
 * raises the sprite. CrownReleased hides the arrow and disables dragging.
 */
using UnityEngine;

public class CrownDirtController : MonoBehaviour {
	
	public GameObject colName;
	public GameObject pointingArrow;
	
	void OnTriggerEnter(Collider col)
	{
		print("Level 4 Crown");
		
		// Only the object whose name matches colName's opens the window; other overlapping
		// colliders are ignored.
		if(col.name == colName.name)
		{
			Singleton<SoundManager>.Instance.PlayPopUpSound();
			// Resets the tool's in-use and pressed flags so it is not left marked as held while
			// the window is shown.
			transform.GetComponent<ToolController>().inUse = false;
			transform.GetComponent<ToolController>().OnPress(false);
			transform.GetComponent<UIDragObject>().mPressed = false;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.CrownDirtWindow);
		}
	}
	
	public void CrownPressed()
	{
		LockUnlockItems lockScript = transform.GetComponent<LockUnlockItems>();
		if(lockScript.isLocked)
		{
			transform.GetComponent<UIDragObject>().mPressed = false;
			transform.GetComponent<ToolController>().OnPress(false);
			// Set before PushMenu, so the index is already in place when the pop-up state is
			// pushed.
			Singleton<GameManager>.Instance.minigameLevelIndex = 3;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MinigamePopUp);
		}
		else
		{
			pointingArrow.SetActive(true);
			// Depth 7 draws the held tool above its resting depth of 6, which CrownReleased
			// restores.
			transform.GetComponent<UISprite>().depth = 7;
		}
	}
	
	public void CrownReleased()
	{
		pointingArrow.SetActive(false);
		transform.GetComponent<UIDragObject>().enabled = false;
		transform.GetComponent<UISprite>().depth = 6;
	}
}
