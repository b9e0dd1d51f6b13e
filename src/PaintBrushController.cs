/*
 * Paints a target texture with a dragged brush. The brush collider is on only while pressed. Each
 * physics step over the matching object raises the progress fill and the texture alpha by FIvalue.
 * Release reports completion to Level5 once alpha reaches 1.
 */
using UnityEngine;

public class PaintBrushController : MonoBehaviour {

	public GameObject colName;
	public float FIvalue;
	public GameObject handPointer;
	public UIProgressBar pg;

	void OnTriggerStay(Collider col)
	{
		print("Level 3 paint");
		if(col.name == colName.name)
		{
			pg.gameObject.SetActive(true);
			// With FIvalue at 0.01, about 100 steps of contact bring both values to 1.
			pg.foregroundWidget.GetComponent<UISprite>().fillAmount += FIvalue;
			col.GetComponent<UITexture>().alpha += FIvalue;
		}
	}

	public void PaintBrushPressed()
	{
		transform.collider.enabled = true;
		handPointer.SetActive(false);
		transform.parent.GetComponent<UISprite>().depth = 7;
	}
	public void PaintBrushReleased()
	{
		transform.collider.enabled = false;
		transform.parent.GetComponent<UISprite>().depth = 6;

		if(colName.GetComponent<UITexture>().alpha >= 1.0f)
			{
				pg.gameObject.SetActive(false);
				pg.foregroundWidget.GetComponent<UISprite>().fillAmount = 0.0f;
				transform.parent.gameObject.GetComponent<TweenAlpha>().PlayReverse();
				GameObject.FindGameObjectWithTag("Level5").SendMessage("ToolsUtilizationDone","paint",SendMessageOptions.DontRequireReceiver);
			} else
			{
				//reset hand pointer
				handPointer.SetActive(true);
			}

	}
}
