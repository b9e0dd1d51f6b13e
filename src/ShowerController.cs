/*
 * Washes two sprites off a character in the third level while building up a water-drops texture.
 * Each overlapping step fades colName1 and colName2 by decValueFO, fills the progress bar by the
 * same amount and raises the water drops' alpha by decValueFI. Completion is judged by the water
 * drops reaching alpha 1, not by the sprites fading. Release then disables the colliders, resets
 * the bar and sends "shower" to the object tagged Level3.
 */
using UnityEngine;

public class ShowerController : MonoBehaviour {
	
	public GameObject faceExpression;
	public GameObject colName1;
	public GameObject colName2;
	public GameObject waterDrops;
	public float decValueFO;
	public float decValueFI;
	public GameObject showerParticle;
	public UIProgressBar pg;
	
	void OnTriggerStay(Collider col)
	{
		print("Level 3 shower");
		// Touching either named object fades both sprites together, not just the one that was hit.
		if(col.name == colName1.name || col.name == colName2.name)
		{ 
			pg.gameObject.SetActive(true);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount += decValueFO;
			colName1.GetComponent<UISprite>().alpha -= decValueFO;
			colName2.GetComponent<UISprite>().alpha -= decValueFO;
			waterDrops.GetComponent<UITexture>().alpha += decValueFI;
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
		Invoke("ShowSadFaceExpression", 3.0f);
	}
	
	public void ShowerPressed()
	{
		Singleton<SoundManager>.Instance.PlayShowerSound();
		transform.parent.GetComponent<UISprite>().depth = 7;
		showerParticle.particleEmitter.emit = true;
		
		ShowSmilyFace();
	}
	
	public void ShowerReleased()
	{
		Singleton<SoundManager>.Instance.StopInGameLoop();
		transform.parent.GetComponent<UIDragObject>().enabled = false;
		transform.parent.GetComponent<UISprite>().depth = 6;
		showerParticle.particleEmitter.emit = false;
		
		// With decValueFI 0.01 and drops starting at alpha 0, about 100 overlapping steps are
		// needed before release counts as done.
		if(waterDrops.GetComponent<UITexture>().alpha<1)
		{
			ShowSadFaceExpression();
		}
		else
		{
			transform.parent.collider.enabled = false;
			transform.collider.enabled = false;
			pg.gameObject.SetActive(false);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount = 0f;
			ShowFullSmilyFaceExpression();
			GameObject.FindGameObjectWithTag("Level3").SendMessage("ToolsUtilizationDone","shower",SendMessageOptions.DontRequireReceiver);
		}
	}
}
