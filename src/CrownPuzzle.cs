/*
 * Snaps a dragged piece into place when the collider named colName enters this trigger. Both
 * colliders and the piece's dragging are disabled. A position tween added at runtime moves the
 * piece from where it is to pos over half a second while its rotation tween plays, and objToNotify
 * gets CrownPuzzleDone. Half a second later the sparkle sound plays and doneParticles emits for
 * one second.
 */
using UnityEngine;

public class CrownPuzzle : MonoBehaviour {
	
	public Vector3 pos;
	public string colName;	
	public GameObject objToNotify;
	public GameObject doneParticles;
	
	void OnTriggerEnter (Collider col)
	{	
		if(col.name == colName)
		{
			transform.collider.enabled = false;
			col.enabled = false;
			col.GetComponent<UIDragObject>().enabled = false;
			col.GetComponent<ToolController>().inUse = true;
			col.GetComponent<ToolController>().CancelInvoke("ShowNormalSprite");
			// The new tween starts at the piece's local x and y with z forced to 0. Its timing is
			// set by setTweenPositionValues before PlayForward runs it.
			TweenPosition tw = (TweenPosition)col.gameObject.AddComponent("TweenPosition");
			setTweenPositionValues(tw, new Vector3(col.transform.localPosition.x, col.transform.localPosition.y,0.0f), pos, true, 0.5f);
			tw.PlayForward();
			col.GetComponent<TweenRotation>().PlayForward();
			Invoke("ShowDoneParticle", 0.5f);
			objToNotify.SendMessage("CrownPuzzleDone", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void ShowDoneParticle()
	{
		Singleton<SoundManager>.Instance.PlaySparkleSound();
		doneParticles.particleEmitter.emit = true;
		Invoke("HideDoneParticle", 1f);
	}
	
	void HideDoneParticle()
	{
		doneParticles.particleEmitter.emit = false;
	}
	
	public void setTweenPositionValues(TweenPosition positionTween, Vector3 from, Vector3 to, bool ignoreTimeScale, float duration)
    {
        positionTween.from = from;
        positionTween.to = to;
        positionTween.ignoreTimeScale = ignoreTimeScale;
        positionTween.duration = duration;
        // The tween is left disabled here; the caller starts it with PlayForward, as
        // OnTriggerEnter does.
        positionTween.enabled = false;
    }
}
