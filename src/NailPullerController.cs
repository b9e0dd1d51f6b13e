/*
 * Nail-pulling tool on a child trigger of the draggable parent. Touching any nail in colNames
 * locks the parent and plays its approach tween with the same index. It then chains Invoke steps:
 * a lift tween (slot 4) moving tool and nail together, a sprite swap to "nail", a scale tween, a
 * return tween to pos, and finally re-enabling the tool and sending NailPullingDone. currNail
 * carries the touched nail through every step.
 */
using UnityEngine;

public class NailPullerController : MonoBehaviour
{
	private GameObject currNail;
	public GameObject[] colNames;
	public Vector3 pos;
	public GameObject objToNotify;

	void OnTriggerEnter (Collider col)
	{
		// Index i selects both the nail and the parent's i-th TweenPosition. The parent's tween
		// components must be ordered to match colNames, with slot 4 used for the lift.
		for (int i = 0; i < colNames.Length; i++) {
			
			if (colNames [i].name == col.name) {
				currNail = col.gameObject;
				// Disabling the nail's collider stops the same nail from being pulled twice.
				col.enabled = false;
				transform.parent.collider.enabled = false;
				transform.parent.GetComponent<UIDragObject> ().enabled = false;
				transform.parent.GetComponent<ToolController> ().inUse = true;
				transform.parent.GetComponent<ToolController> ().enabled = false;
				transform.parent.GetComponents<TweenPosition> () [i].from = transform.parent.localPosition;
				transform.parent.GetComponents<TweenPosition> () [i].PlayForward ();
				// The chained delays are 1.1, 0.21, 0.21, 0.2 and 0.5 s, so a pull takes about 2.2
				// s before the tool can be used again.
				this.Invoke ("PullingNail", 1.1f);
			}
		}
	}

	void PullingNail ()
	{
		// nail1 and nail2 lift diagonally, +30 on both x and y, while every other nail goes
		// straight up. For example, a tool at (100, 50) lifts to (100, 80) for a straight nail;
		// the two-argument Vector3 sets z to 0.
		if (currNail.name == "nail1" || currNail.name == "nail2") {
			transform.parent.GetComponents<TweenPosition> () [4].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition> () [4].to = new Vector3 (transform.parent.localPosition.x + 30, transform.parent.localPosition.y + 30);
			transform.parent.GetComponents<TweenPosition> () [4].PlayForward ();
			currNail.GetComponent<TweenPosition> ().to = new Vector3 (currNail.transform.localPosition.x + 30, currNail.transform.localPosition.y + 30);
			currNail.GetComponent<TweenPosition> ().PlayForward ();
		} else {
			transform.parent.GetComponents<TweenPosition> () [4].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition> () [4].to = new Vector3 (transform.parent.localPosition.x, transform.parent.localPosition.y + 30);
			transform.parent.GetComponents<TweenPosition> () [4].PlayForward ();
			currNail.GetComponent<TweenPosition> ().to = new Vector3 (currNail.transform.localPosition.x, currNail.transform.localPosition.y + 30);
			currNail.GetComponent<TweenPosition> ().PlayForward ();
		}
		this.Invoke ("ChangeNailTexture", 0.21f);
	}

	void ChangeNailTexture ()
	{
		Singleton<SoundManager>.Instance.PlayNailPluckingSound ();

		// The lift tween is reset to its start so the next nail can replay it.
		transform.parent.GetComponents<TweenPosition> () [4].ResetToBeginning ();
		currNail.GetComponent<UISprite> ().spriteName = "nail";
		this.Invoke ("PlayScaleTween", 0.21f);
	}

	void PlayScaleTween ()
	{
		currNail.GetComponent<TweenScale> ().enabled = true;
		this.Invoke ("PlayBackPositionTween", 0.2f);
	}

	void PlayBackPositionTween ()
	{
		// A new TweenPosition is added on every pull rather than reusing one.
		TweenPosition tp = (TweenPosition)transform.parent.gameObject.AddComponent ("TweenPosition");
		setTweenPositionValues (tp, transform.parent.localPosition, pos, true, 0.5f);
		tp.PlayForward ();
		this.Invoke ("ResettingTool", 0.5f);
	}

	void ResettingTool ()
	{
		transform.parent.collider.enabled = true;
		transform.parent.GetComponent<UIDragObject> ().enabled = true;
		transform.parent.GetComponent<ToolController> ().inUse = false;
		transform.parent.GetComponent<ToolController> ().enabled = true;
		objToNotify.SendMessage ("NailPullingDone", SendMessageOptions.DontRequireReceiver);
	}

	public void setTweenPositionValues (TweenPosition positionTween, Vector3 from, Vector3 to, bool ignoreTimeScale, float duration)
	{
		positionTween.from = from;
		positionTween.to = to;
		positionTween.ignoreTimeScale = ignoreTimeScale;
		positionTween.duration = duration;
		// The tween is left disabled; the caller starts it with PlayForward.
		positionTween.enabled = false;
	}
}
