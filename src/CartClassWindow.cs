/*
 * Runs a piece-placing popup. Each CartGlassWindowDone message counts a placed piece, and the
 * fifth one shows correctWindow and closes the popup a second later. Closing shrinks the popup,
 * pops the menu and notifies the Level5 object only when all five pieces are in.
 */
using UnityEngine;

public class CartClassWindow :  BaseMenu
{
	private int count;
	Collider[] colliders;
	public GameObject correctWindow;
	public GameObject basePopup,handPointer;
	
	public void CrossBtnCallback()
	{
		// Colliders are turned off first so that no drag can land during the closing tween.
		colliders = transform.GetComponentsInChildren<Collider>();
		foreach(Collider c in colliders)
		{
			c.enabled = false;
		}
		basePopup.GetComponent<TweenScale>().PlayReverse();
		Invoke("HidePopUp",1);
	}
	
	void HidePopUp()
	{
		//if last piece the close
		if(count == 5)
		{
			GameObject.FindWithTag("Level5").SendMessage("CartGlassWindowRepaired",SendMessageOptions.DontRequireReceiver);
		}
		Singleton<MenuManager>.Instance.PopMenu();
	}
	
	void CartGlassWindowDone()
	{
		if(++count == 5)
		{
			//show correct window
			correctWindow.SetActive(true);
			Invoke("CrossBtnCallback",1);
		}
	}
	
	public void ToolPressed(GameObject piece)
	{
		handPointer.SetActive(false);
		piece.GetComponent<UISprite>().depth = 4;
	}
	
	public void ToolReleased(GameObject piece)
	{
		piece.GetComponent<UISprite>().depth = 3;
	}
}
