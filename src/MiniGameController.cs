/*
 * Scores or penalizes objects entering this trigger by tag: correct ones add to the score on the
 * MiniGame-tagged object with a brief sparkle, and wrong ones cost clock time.
 */
using UnityEngine;

public class MiniGameController : MonoBehaviour {
	
	public string correctTag;
	public string wrongTag;
	public GameObject sparkle;

	void OnTriggerEnter(Collider col)
	{
		if(col.tag == correctTag)
		{
			GameObject.FindGameObjectWithTag("MiniGame").SendMessage("UpdateScore",SendMessageOptions.RequireReceiver);
			sparkle.particleEmitter.emit = true;
			Invoke("HideParticles" , 0.5f);
		} else if(col.tag == wrongTag)
		{
			UniversalAnalytics.LogEvent(Constants.GA_CATEGORY_TYPE_LEVEL_PROG, Constants.GA_ACTION_TYPE_LEVEL_STATES, "Mini Game Failed", 1);
			// Subtracts 3 from the parent MiniGame's clockTick and plays the time label's scale
			// tween as a cue.
			transform.parent.gameObject.GetComponent<MiniGame>().clockTick -= 3;
			transform.parent.gameObject.GetComponent<MiniGame>().timeLb.gameObject.GetComponent<TweenScale>().PlayForward();
		}
	}

	void HideParticles()
	{
		sparkle.particleEmitter.emit = false;
	}
}
