/*
 * Rinses a target texture in the fourth level. The shower's collider is on only between
 * ShowerPressed and ShowerReleased, so fading happens only while the shower is held. Each
 * overlapping step lowers the target's alpha and raises the progress bar by decValueFO. On
 * release, remaining alpha shows the sad face; otherwise the colliders are turned off, the bar is
 * reset and "shower" is sent to the object tagged Level4.
 */
using UnityEngine;

public class LevelFourShowerController : MonoBehaviour {
	
	public GameObject faceExpression;
	public GameObject colName;
	public float decValueFO;
	public GameObject showerParticle;
	public UIProgressBar pg;
	
	void OnTriggerStay(Collider col)
	{
		// This prints on every overlapping step for every collider, before the name check.
		print("Level 4 Shower");
		if(col.name == colName.name)
		{ 
			pg.gameObject.SetActive(true);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount += decValueFO;
			colName.GetComponent<UITexture>().alpha -= decValueFO;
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
		Invoke("ShowSadFaceExpression", 3.0f);
	}
	
	public void ShowerPressed()
	{
		Singleton<SoundManager>.Instance.PlayShowerSound();
		transform.collider.enabled = true;
		transform.parent.GetComponent<UISprite>().depth = 7;
		showerParticle.particleEmitter.emit = true;
		
		ShowOpenFace();
	}
	
	public void ShowerReleased()
	{
		Singleton<SoundManager>.Instance.StopInGameLoop();
		transform.collider.enabled = false;
		transform.parent.GetComponent<UIDragObject>().enabled = false;
		transform.parent.GetComponent<UISprite>().depth = 6;
		showerParticle.particleEmitter.emit = false;
		
		// Any alpha above 0 counts as unfinished.
		if(colName.GetComponent<UITexture>().alpha>0)
		{
			ShowSadFaceExpression();
		}
		else
		{
			transform.parent.collider.enabled = false;
			transform.collider.enabled = false;
			ShowFullSmilyFaceExpression();
			pg.gameObject.SetActive(false);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount = 0f;
			GameObject.FindGameObjectWithTag("Level4").SendMessage("ToolsUtilizationDone","shower",SendMessageOptions.DontRequireReceiver);
		}
	}
}
