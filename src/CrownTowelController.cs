/*
 * Wipes off a target widget while the towel overlaps it, and fills a progress bar by the same
 * amount that the target's alpha drops. isSprite chooses which widget type is faded. On release, a
 * fully faded target ends the step; otherwise the hand pointer reappears.
 */
using UnityEngine;

public class CrownTowelController : MonoBehaviour {
	
	public GameObject colName;
	public float decValue;
	public GameObject objToNotify;
	public bool isSprite;
	public UIProgressBar pg;
	public GameObject handPointer;
	
	void OnTriggerStay(Collider col)
	{
		if(col.name == colName.name)
		{ 
			pg.gameObject.SetActive(true);
			if(isSprite)
			{
				// With decValue 0.01, each overlapping step adds 0.01 to the bar and takes 0.01
				// from alpha. A target that starts at alpha 1 empties in about 100 steps, at the
				// point the bar is full.
				pg.foregroundWidget.GetComponent<UISprite>().fillAmount += decValue;
				col.GetComponent<UISprite>().alpha -= decValue;
			}
			else
			{
				pg.foregroundWidget.GetComponent<UISprite>().fillAmount += decValue;
				col.GetComponent<UITexture>().alpha -= decValue;
			}
		}
	}
	
	public void TowelPressed()
	{
		handPointer.SetActive(false);
		transform.GetComponent<UISprite>().depth = 7;
	}
	
	public void TowelReleased()
	{
		transform.GetComponent<UISprite>().depth = 6;
		// The UITexture is checked first and the UISprite second, and either one at 0 or below
		// finishes the step.
		if(colName.GetComponent<UITexture>() != null && colName.GetComponent<UITexture>().alpha<=0)
		{
			colName.collider.enabled=false;
			handPointer.SetActive(false);
			pg.gameObject.SetActive(false);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount = 0;
			
			objToNotify.SendMessage("TowelDirtRemoveDone",SendMessageOptions.DontRequireReceiver);
		}
		else if(colName.GetComponent<UISprite>() != null && colName.GetComponent<UISprite>().alpha<=0)
		{
			colName.collider.enabled=false;
			handPointer.SetActive(false);
			pg.gameObject.SetActive(false);
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount = 0;
			objToNotify.SendMessage("TowelDirtRemoveDone",SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			// An unfinished wipe shows the pointer again so the player knows to keep going.
			handPointer.SetActive(true);
		}
	}
}
