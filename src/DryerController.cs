/*
 * Dries water drops off a character while the dryer overlaps them, and fills a progress bar as the
 * drops fade. OnTriggerExit stops the rotation tweens on the hair, the drops and the dress as the
 * dryer leaves each one. DryerPressed and DryerReleased drive the sound, the sprite depth and the
 * face sprite. At release, the step is judged complete from the drops' alpha, and completion is
 * reported to the object tagged Level3.
 */
using UnityEngine;

public class DryerController : MonoBehaviour {
	
	public GameObject faceExpression;
	public GameObject hairs;
	public GameObject waterDrops;
	public GameObject dress;
	public UIProgressBar pg;
	
	void OnTriggerStay(Collider col)
	{ 
		if(col.name==waterDrops.name)
		{
			pg.gameObject.SetActive(true);
			// Fixed step: the bar rises and the alpha falls by 0.005 on each overlapping physics
			// step, so drops at alpha 1 clear after about 200 steps.
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount += 0.005f;
			waterDrops.GetComponent<UITexture>().alpha -= 0.005f;
			if(waterDrops.GetComponent<UITexture>().alpha <= 0)
			{
				hairs.GetComponent<TweenRotation>().enabled = false;
				dress.GetComponent<TweenRotation>().enabled = false;
				// Turning off this collider once the drops are clear stops further trigger calls
				// for this dryer.
				transform.collider.enabled=false;
			}
		}
	}
	
	void OnTriggerExit(Collider col)
	{
		if(col.name==hairs.name)
		{
			hairs.GetComponent<TweenRotation>().enabled = false;
		}
		
		if(col.name==waterDrops.name)
		{
			// The bar is only hidden and reset when the dryer leaves drops that are already fully
			// faded, so a partial drying keeps its progress.
			if(waterDrops.GetComponent<UITexture>().alpha <= 0)
			{
				pg.gameObject.SetActive(false);
				pg.foregroundWidget.GetComponent<UISprite>().fillAmount = 0f;
				waterDrops.GetComponent<TweenRotation>().enabled = false;
			}
		}
		
		if(col.name==dress.name)
		{
			dress.GetComponent<TweenRotation>().enabled = false;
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
	
	void ShowFullSmilyFaceExpression()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_fullsmile_expression";
		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	public void DryerPressed()
	{
		Singleton<SoundManager>.Instance.PlayDryerSound();
		transform.parent.GetComponent<UISprite>().depth = 7;
		
		ShowSmilyFace();
	}
	
	public void DryerReleased()
	{
		Singleton<SoundManager>.Instance.StopInGameLoop();
		transform.parent.GetComponent<UIDragObject>().enabled = false;
		transform.parent.GetComponent<UISprite>().depth = 6;
		
		// Any remaining alpha counts as unfinished: the sad face is shown and no message is sent.
		if(waterDrops.GetComponent<UITexture>().alpha>0)
		{
			ShowSadFaceExpression();
		}
		else
		{
			transform.parent.collider.enabled = false;
			hairs.GetComponent<TweenRotation>().enabled = false;
			dress.GetComponent<TweenRotation>().enabled = false;
			
			pg.gameObject.SetActive(false);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount = 0f;
			
			ShowFullSmilyFaceExpression();
			// The receiver is looked up by tag at release time, and "dryer" names the tool that
			// finished.
			GameObject.FindGameObjectWithTag("Level3").SendMessage("ToolsUtilizationDone","dryer",SendMessageOptions.DontRequireReceiver);
		}
	}
}
