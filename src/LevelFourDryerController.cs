/*
 * Dries a character's hair sprite in the fourth level. While the dryer's collider overlaps the
 * hair, the hair's alpha drops and a progress bar fills by decValueFO per step, and the hair's
 * rotation tween runs only during the overlap. DryerPressed enables the collider and the arrow,
 * and DryerReleased disables them. If the hair is fully faded at release, the bar is reset and the
 * object tagged Level4 is told the dryer step is done.
 */
using UnityEngine;

public class LevelFourDryerController : MonoBehaviour {
	
	public GameObject faceExpression;
	public GameObject hairs;
	public float decValueFO;
	public UIProgressBar pg;
	public GameObject pointingArrow;
	
	void OnTriggerStay(Collider col)
	{
		if(col.name == hairs.name)
		{ 
			pg.gameObject.SetActive(true);
			// The arrow is hidden once the dryer actually reaches the hair.
			pointingArrow.SetActive(false);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount += decValueFO;
			hairs.GetComponent<TweenRotation>().enabled = true;
			hairs.GetComponent<UISprite>().alpha -= decValueFO;
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if(col.name == hairs.name)
		{
			hairs.GetComponent<TweenRotation>().enabled = false;
		}
	}
	
	void ShowOpenFace()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_open_expression";
		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	void ShowSadFaceExpression()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_sad_expression";
		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	void ShowFullSmilyFaceExpression()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_simple_expression";
		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
		// Invoke calls by method name after 3 seconds, so renaming ShowSadFaceExpression would
		// silently stop the revert.
		Invoke("ShowSadFaceExpression",3.0f);
	}
	
	public void DryerPressed()
	{
		Singleton<SoundManager>.Instance.PlayDryerSound();
		// The collider is enabled only while the dryer is pressed, so fading happens only during a
		// drag.
		transform.collider.enabled = true;
		pointingArrow.SetActive(true);
		transform.parent.GetComponent<UISprite>().depth = 7;
		ShowOpenFace();
	}
	
	public void DryerReleased()
	{
		Singleton<SoundManager>.Instance.StopInGameLoop();
		transform.collider.enabled = false;
		pointingArrow.SetActive(false);
		transform.parent.GetComponent<UIDragObject>().enabled = false;
		transform.parent.GetComponent<UISprite>().depth = 6;
		
		// Any alpha above 0 leaves the step unfinished, and the sad face is shown.
		if(hairs.GetComponent<UISprite>().alpha>0)
		{
			ShowSadFaceExpression();
		}
		else
		{
			transform.parent.collider.enabled = false;
			transform.collider.enabled = false;
			pg.gameObject.SetActive(false);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount = 0f;
			GameObject.FindGameObjectWithTag("Level4").SendMessage("ToolsUtilizationDone","dryer",SendMessageOptions.DontRequireReceiver);
			ShowFullSmilyFaceExpression();
		}
	}
}
