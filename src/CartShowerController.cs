/*
 * Shower tool: while it overlaps the target named like colName, each physics step raises the
 * progress bar and fades the target by 0.005. On release, a fully faded target locks the tool,
 * resets the bar and notifies the Level5 object with "shower".
 */
using UnityEngine;

public class CartShowerController : MonoBehaviour
{
	public GameObject colName;
	public GameObject showerParticle;
	public UIProgressBar pg;

	void OnTriggerStay (Collider col)
	{
		if (col.name == colName.name) {
			pg.gameObject.SetActive (true);
			// At 0.005 per physics tick, a full bar needs 200 ticks, about four seconds at the
			// default 0.02 s fixed step.
			pg.foregroundWidget.GetComponent<UISprite> ().fillAmount += 0.005f;
			col.gameObject.GetComponent<UITexture> ().alpha -= 0.005f;
		}
	}

	public void ShowerPressed ()
	{
		Singleton<SoundManager>.Instance.PlayShowerSound ();
		// Depth 7 draws the tool above its neighbours while pressed; release restores depth 6.
		transform.parent.GetComponent<UISprite> ().depth = 7;
		showerParticle.particleEmitter.emit = true;
	}

	public void ShowerReleased ()
	{	
		Singleton<SoundManager>.Instance.StopInGameLoop ();
		transform.parent.GetComponent<UIDragObject> ().enabled = false;
		transform.parent.GetComponent<UISprite> ().depth = 6;
		showerParticle.particleEmitter.emit = false;
		if (colName.gameObject.GetComponent<UITexture> ().alpha <= 0) {
			transform.parent.collider.enabled = false;
			transform.collider.enabled = false;
			pg.gameObject.SetActive (false);
			pg.foregroundWidget.GetComponent<UISprite> ().fillAmount = 0;
			GameObject.FindGameObjectWithTag ("Level5").SendMessage ("ToolsUtilizationDone", "shower", SendMessageOptions.DontRequireReceiver);
		}
	}
}
