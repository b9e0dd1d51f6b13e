/*
 * Draggable cracked window. When it reaches the object named like colName, it hides the guide
 * arrow, clears the tool and drag press state, and pushes the CartGlassWindow menu to open the
 * glass puzzle.
 */
using UnityEngine;

public class CrackWindowController : MonoBehaviour
{
	public GameObject windowArrow;
	public GameObject colName;

	void OnTriggerEnter (Collider col)
	{
		if (col.name == colName.name) {
			Singleton<SoundManager>.Instance.PlayPopUpSound ();
			windowArrow.SetActive (false);
			transform.GetComponent<ToolController> ().inUse = false;
			// Press state is reset from code so the window is not left held when the new menu
			// appears.
			transform.GetComponent<ToolController> ().OnPress (false);
			transform.GetComponent<UIDragObject> ().mPressed = false;
			Singleton<MenuManager>.Instance.PushMenu (GameManager.GameState.CartGlassWindow);
		}
	}

	public void WindowPressed ()
	{
		transform.GetComponent<UISprite> ().depth = 7;
		windowArrow.SetActive (true);
	}

	public void WindowReleased ()
	{
		transform.GetComponent<UIDragObject> ().enabled = false;
		transform.GetComponent<UISprite> ().depth = 6;
		windowArrow.SetActive (false);
	}
}
