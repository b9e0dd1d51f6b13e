/*
 * Handles a crown tool. When it is dragged into the trigger named by colName, it plays a pop-up
 * sound, hides its arrow and pushes the crown puzzle window onto the menu stack. Pressing raises
 * the sprite's depth, shows the arrow and shows an angry face that turns sad after three seconds.
 * Releasing disables dragging, restores the depth and shows the sad face.
 */
using UnityEngine;

public class CrownController : MonoBehaviour {
	
	public GameObject crownArrow;
	public GameObject faceExpression;
	public GameObject colName;
	public Vector3 pos;
	
	void OnTriggerEnter (Collider col)
	{	
		if(col.name == colName.name)
		{	
			Singleton<SoundManager>.Instance.PlayPopUpSound();
			crownArrow.SetActive(false);
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.CrownPuzzleWindow);
			// The tool is marked not in use, and a release is simulated on both ToolController and
			// UIDragObject, so the drag ends as the puzzle window opens.
			transform.GetComponent<ToolController>().inUse = false;
			transform.GetComponent<ToolController>().OnPress(false);
			transform.GetComponent<UIDragObject>().mPressed = false;
		}
	}
	void ShowSadFaceExpression()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_sad_expression";
 		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	public void CrownPressed()
	{
		transform.GetComponent<UISprite>().depth = 7;
		crownArrow.SetActive(true);
		faceExpression.GetComponent<UISprite>().spriteName = "face_angry_expression";
 		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
		Invoke("ShowSadFaceExpression", 3f);		
	}
	
	public void CrownReleased()
	{
		transform.GetComponent<UIDragObject>().enabled = false;
		transform.GetComponent<UISprite>().depth = 6;
		crownArrow.SetActive(false);
		ShowSadFaceExpression();
	}
}
