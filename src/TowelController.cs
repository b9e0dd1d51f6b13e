/*
 * Wipes dirt off a target with a towel. While the towel overlaps colName, the target fades and a
 * progress bar fills by decValue per step. TowelPressed sends a locked towel to the minigame
 * pop-up with index 1; otherwise it raises the towel, shows the arrow, and shows an angry face
 * that turns sad after 3 seconds. TowelReleased disables dragging and, once the target is fully
 * faded, hides the bar, turns off this collider and notifies objToNotify.
 */
using UnityEngine;

public class TowelController : MonoBehaviour {
	
	public GameObject towelArrow;
	public GameObject faceExpression;
	public GameObject colName;
	public float decValue;
	public bool isTexture;
	public GameObject objToNotify;
	public UIProgressBar pg;
	
	void OnTriggerStay(Collider col)
	{ 
		if(col.name == colName.name)
		{
			// The arrow shown on press is hidden once the towel actually reaches the target.
			towelArrow.SetActive(false);
			pg.gameObject.SetActive(true);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount += decValue;
			if(isTexture)
			{
				col.GetComponent<UITexture>().alpha -= decValue;
			}
			else
			{
				col.GetComponent<UISprite>().alpha -= decValue;
			}
		}
	}
	
	void ShowSmilyFace()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_smile_expression";
		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	void ShowSadFaceExpression()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_sad_expression";
		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	public void TowelPressed()
	{
		LockUnlockItems lockScript = transform.GetComponent<LockUnlockItems>();
		if(lockScript.isLocked)
		{
			transform.GetComponent<UIDragObject>().mPressed = false;
			transform.GetComponent<ToolController>().OnPress(false);
			Singleton<GameManager>.Instance.minigameLevelIndex = 1;
			Singleton<MenuManager>.Instance.PushMenu(GameManager.GameState.MinigamePopUp);
		}
		else
		{
			transform.GetComponent<UISprite>().depth = 7;
			towelArrow.SetActive(true);
			faceExpression.GetComponent<UISprite>().spriteName = "face_angry_expression";
			faceExpression.GetComponent<UISprite>().MakePixelPerfect();
			// Invoke calls by method name, so ShowSadFaceExpression must keep this name.
			Invoke( "ShowSadFaceExpression", 3.0f );
		}
	}
	
	public void TowelReleased()
	{
		transform.GetComponent<UIDragObject>().enabled = false;
		transform.GetComponent<UISprite>().depth = 6;
		towelArrow.SetActive(false);
		
		// Completion reads the widget that cleaning fades: the UITexture when isTexture is set.
		if((isTexture ? (UIWidget)colName.GetComponent<UITexture>() : colName.GetComponent<UISprite>()).alpha>0)
		{
			ShowSadFaceExpression();
		}
		else
		{
			pg.gameObject.SetActive(false);
			transform.collider.enabled = false;
			ShowSmilyFace();
			objToNotify.SendMessage("DirtRemoveDone",SendMessageOptions.DontRequireReceiver);
		}
	}
}
