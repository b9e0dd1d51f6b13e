/*
 * Runs a six-piece crown puzzle popup: each CrownPuzzleDone call counts a piece, and the sixth
 * shows correctCrown and closes the popup one second later. Only a close after all six pieces
 * passes CrownPuzzleDone on to the Level2 object.
 */
using UnityEngine;

public class CrownPuzzleWindow :  BaseMenu
{
	private int count;
	Collider[] colliders;
	public GameObject correctCrown;
	public GameObject handPointer;
	public GameObject basePopup;

	public void CrossBtnCallback()
	{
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
		if(count == 6)
		{
			GameObject.FindWithTag("Level2").SendMessage("CrownPuzzleDone",SendMessageOptions.DontRequireReceiver);
		}
		Singleton<MenuManager>.Instance.PopMenu();
	}
	
	public void CrownPuzzleDone()
	{
		if(++count == 6)
		{
			//show correct crown
			correctCrown.SetActive(true);
			Invoke("CrossBtnCallback",1);
		}
	}
	
	public void CrownPiecePressed(GameObject piece)
	{
		handPointer.SetActive(false);
		// The higher depth draws the dragged piece above the others, and release puts it back to
		// 3.
		piece.GetComponent<UISprite>().depth = 4;
	}
	
	public void CrownPieceReleased(GameObject piece)
	{
		piece.GetComponent<UISprite>().depth = 3;
	}
}
