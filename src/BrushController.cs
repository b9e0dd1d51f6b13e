/*
 * Drives a hair-brush tool in an NGUI scene. While the brush stays in the trigger of the object
 * whose name matches colName, each physics step fills the progress bar and fades that object's
 * sprite by devValue. Once the sprite's alpha reaches zero, the brush's collider is switched off
 * and the object tagged Level2 is told the tool is done. Press and release handlers raise or lower
 * the brush's depth, show or hide its arrow, and swap the face sprite between expressions on
 * timers.
 */
using UnityEngine;

public class BrushController : MonoBehaviour {
	
	public GameObject brushArrow;
	public GameObject faceExpression;
	public GameObject colName;
	public float devValue;
	public GameObject hairParticle;
	public UIProgressBar pg;
	
	void OnTriggerStay (Collider col)
	{	
		if(col.name == colName.name)
		{
			hairParticle.SetActive(true);
			brushArrow.SetActive(false);
			pg.gameObject.SetActive(true);
			// Fill and fade move by the same devValue each step. With devValue 0.01 and alpha
			// starting at 1, about 100 steps clear the object while the bar gains about 1.
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount += devValue;
			col.GetComponent<UISprite>().alpha -= devValue;
			if(col.GetComponent<UISprite>().alpha <= 0.0f)
			{
				hairParticle.SetActive(false);
				ShowSmilyFace();
				// Turning off the brush's own collider stops later trigger calls, so no further
				// step re-enters this branch.
				transform.collider.enabled = false;
				GameObject.FindGameObjectWithTag("Level2").SendMessage("ToolsUtilizationDone", "hairBrush", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	void OnTriggerExit (Collider col)
	{	
		if(col.name == colName.name)
		{
			hairParticle.SetActive(false);
		}
	}
	
	void ShowSmilyFace()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_smile_expression";
 		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
		Invoke("ShowSadFaceExpression", 2.5f);	
	}
	
	void ShowSadFaceExpression()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_sad_expression";
 		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	public void BrushPressed()
	{
		transform.GetComponent<UISprite>().depth = 7;
		brushArrow.SetActive(true);
		faceExpression.GetComponent<UISprite>().spriteName = "face_angry_expression";
 		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
		Invoke("ShowSadFaceExpression", 3f);		
	}
	
	public void BrushReleased()
	{
		transform.GetComponent<UIDragObject>().enabled = false;
		transform.GetComponent<UISprite>().depth = 6;
		brushArrow.SetActive(false);
		// colName's alpha decides the outcome. If it is still above zero the face goes sad;
		// otherwise the bar is hidden, its fill is reset to zero and the face smiles.
		if(colName.GetComponent<UISprite>().alpha > 0.0f)
		{
			ShowSadFaceExpression();
		}
		else
		{
			pg.gameObject.SetActive(false);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount = 0.0f;
			ShowSmilyFace();
		}	
	}
}
