/*
 * Snaps a dragged glass piece into a window slot when the piece named by colName enters this
 * trigger. It locks the piece, tweens it to pos over half a second, then plays a sparkle sound and
 * a one-second particle burst, and notifies objToNotify with CartGlassWindowDone.
 */
using UnityEngine;

public class BrokenGlassWindowPuzzle : MonoBehaviour
{
	private GameObject piece;
	public Vector3 pos;
	public string colName;
	public GameObject objToNotify;
	public GameObject doneParticles;

	void OnTriggerEnter (Collider col)
	{
		if (col.name == colName) {
			piece = col.gameObject;
			// Both colliders are disabled so this match cannot trigger a second time, and dragging
			// stops so the tween is not fought by the player.
			transform.collider.enabled = false;
			col.enabled = false;
			col.GetComponent<UIDragObject> ().enabled = false;
			col.GetComponent<ToolController> ().inUse = true;
			col.GetComponent<ToolController> ().CancelInvoke ("ShowNormalSprite");
			TweenPosition tp = (TweenPosition)col.gameObject.AddComponent ("TweenPosition");
			setTweenPositionValues (tp, col.transform.localPosition, pos, true, 0.5f);
			tp.PlayForward ();
			// The 0.5 s delay equals the tween duration, so the particles start as the piece
			// arrives at pos.
			this.Invoke ("ShowDoneParticle", 0.5f);
			col.GetComponent<TweenRotation> ().PlayForward ();
			objToNotify.SendMessage ("CartGlassWindowDone", SendMessageOptions.DontRequireReceiver);
		}
	}

	void ShowDoneParticle ()
	{
		Singleton<SoundManager>.Instance.PlaySparkleSound ();
		doneParticles.particleEmitter.emit = true;
		this.Invoke ("HideDoneParticle", 1f);
	}

	void HideDoneParticle ()
	{
		doneParticles.particleEmitter.emit = false;
	}

	public void setTweenPositionValues (TweenPosition positionTween, Vector3 from, Vector3 to, bool ignoreTimeScale, float duration)
	{
		positionTween.from = from;
		positionTween.to = to;
		positionTween.ignoreTimeScale = ignoreTimeScale;
		positionTween.duration = duration;
		// The tween is left disabled so it does not run until the caller invokes PlayForward.
		positionTween.enabled = false;
	}
}
