/*
 * Opens the cart wheel window when this dragged wheel enters the object named like colName, after
 * ending its drag and hiding the arrow. Press and release switch the sprite depth between 7 and 6.
 */
using UnityEngine;

public class WheelWindowController : MonoBehaviour {

	public GameObject wheelArrow;
	
	public GameObject colName;

	void OnTriggerEnter(Collider col)
	{
		if(col.name == colName.name)
		{
			Singleton<SoundManager>.Instance.PlayPopUpSound();

			//fade out wheel arrow sprite
			wheelArrow.SetActive(false);
			// Clearing these press flags ends the current drag state before the menu is pushed.
			transform.GetComponent<ToolController>().inUse = false;
			transform.GetComponent<ToolController>().OnPress(false);
			transform.GetComponent<UIDragObject>().mPressed = false;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.CartWheelWindow);
		}
	}

	public void WheelPressed()
	{
		transform.GetComponent<UISprite>().depth = 7;
		wheelArrow.SetActive(true);
	}
	public void WheelReleased()
	{
		transform.GetComponent<UIDragObject>().enabled = false;
		transform.GetComponent<UISprite>().depth = 6;
		//fade out wheel arrow sprite
		wheelArrow.SetActive(false);
	}
}
