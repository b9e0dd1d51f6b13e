/*
 * Towel wiping: while the towel overlaps the object named like colName, the progress bar grows and
 * the target fades by decValue each physics step. The target is faded through a UISprite or a
 * UITexture, depending on isSprite. On release, a target faded to zero or below loses its
 * collider, the bar resets and objToNotify receives DirtRemoveDone.
 */
using UnityEngine;

public class CartTowelController : MonoBehaviour
{
	public GameObject colName;
	public float decValue;
	public GameObject objToNotify;
	public bool isSprite;
	public UIProgressBar pg;

	void OnTriggerStay (Collider col)
	{
		if (col.name == colName.name) {
			pg.gameObject.SetActive (true);
			// isSprite must match the widget on the target, because each branch reads only that
			// one widget type.
			if (isSprite) {
				pg.foregroundWidget.GetComponent<UISprite> ().fillAmount += decValue;
				col.GetComponent<UISprite> ().alpha -= decValue;
			} else {
				pg.foregroundWidget.GetComponent<UISprite> ().fillAmount += decValue;
				col.GetComponent<UITexture> ().alpha -= decValue;
			}
		}
	}

	public void TowelPressed ()
	{
		transform.GetComponent<UISprite> ().depth = 7;
	}

	public void TowelReleased ()
	{
		transform.GetComponent<UISprite> ().depth = 6;
		// Texture is checked first, then sprite, so a target with either widget can complete. For
		// example, a decValue of 0.01 needs 100 overlap ticks to bring alpha from 1 to 0.
		if (colName.GetComponent<UITexture> () != null && colName.GetComponent<UITexture> ().alpha <= 0) {
			colName.collider.enabled = false;
			pg.gameObject.SetActive (false);
			pg.foregroundWidget.GetComponent<UISprite> ().fillAmount = 0f;
			objToNotify.SendMessage ("DirtRemoveDone", SendMessageOptions.DontRequireReceiver);
		} else if (colName.GetComponent<UISprite> () != null && colName.GetComponent<UISprite> ().alpha <= 0) {
			colName.collider.enabled = false;
			pg.gameObject.SetActive (false);
			pg.foregroundWidget.GetComponent<UISprite> ().fillAmount = 0f;
			objToNotify.SendMessage ("DirtRemoveDone", SendMessageOptions.DontRequireReceiver);
		}
	}
}
