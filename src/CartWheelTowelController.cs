/*
 * Wheel towel that matches targets by tag rather than name. Every patch sharing colName's tag
 * fades and advances the same bar while the towel rests on it, and the hand pointer hides once the
 * towel is picked up.
 */
using UnityEngine;

public class CartWheelTowelController : MonoBehaviour
{
	public GameObject colName;
	public float decValue;
	public GameObject objToNotify;
	public UIProgressBar pg;
	public GameObject handPointer;

	void OnTriggerStay (Collider col)
	{
		if (col.tag == colName.tag) {
			pg.gameObject.SetActive (true);
			pg.foregroundWidget.GetComponent<UISprite> ().fillAmount += decValue;
			col.GetComponent<UISprite> ().alpha -= decValue;
		}
	}

	public void TowelPressed ()
	{
		handPointer.SetActive (false);
		transform.GetComponent<UISprite> ().depth = 15;
	}

	public void TowelReleased ()
	{
		transform.GetComponent<UISprite> ().depth = 14;

		// Completion is judged on colName's alpha alone. Reaching it disables the towel's own
		// collider, so no further wiping registers.
		if (colName.GetComponent<UISprite> ().alpha <= 0) {
			transform.collider.enabled = false;
			pg.gameObject.SetActive (false);
			pg.foregroundWidget.GetComponent<UISprite> ().fillAmount = 0f;
			objToNotify.SendMessage ("DirtRemoveDone", SendMessageOptions.DontRequireReceiver);
		}
	}
}
