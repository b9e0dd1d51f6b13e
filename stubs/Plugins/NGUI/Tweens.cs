// Stand-in for NGUI's tweens and EventDelegate: a tween runs while enabled, samples its value each frame and, at the end of a Once run, disables itself and calls its finished callbacks.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only the Callback type is here; NGUI's EventDelegate is also a class that holds a target and a
/// method, with Add and Execute.
/// </summary>
public class EventDelegate
{
	public delegate void Callback ();
}

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong
	}

	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;

	private List<EventDelegate.Callback> onFinished = new List<EventDelegate.Callback> ();
	private float mFactor;
	private float mDirection = 1f;
	private bool mStarted;
	private float mStartTime;

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf01 (value); } }

	static float Mathf01 (float value)
	{
		return value < 0f ? 0f : value > 1f ? 1f : value;
	}

	public void AddOnFinished (EventDelegate.Callback callback)
	{
		if (!onFinished.Contains (callback))
			onFinished.Add (callback);
	}

	public void PlayForward ()
	{
		Play (1f);
	}

	public void PlayReverse ()
	{
		Play (-1f);
	}

	void Play (float direction)
	{
		mDirection = direction;
		enabled = true;
		Update ();
	}

	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate (mFactor);
	}

	void OnDisable ()
	{
		mStarted = false;
	}

	void Update ()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!mStarted) {
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime)
			return;
		mFactor += (duration > 0f ? delta / duration : 1f) * mDirection;
		if (style == Style.Loop && mFactor > 1f)
			mFactor -= 1f;
		if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f)) {
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f)) {
			mFactor = Mathf01 (mFactor);
			OnUpdate (mFactor);
			enabled = false;
			foreach (EventDelegate.Callback callback in onFinished.ToArray ())
				callback ();
		} else
			OnUpdate (mFactor);
	}

	/// <summary>
	/// The factor is applied linearly; NGUI first passes it through the tween's animationCurve, so
	/// points between the ends differ.
	/// </summary>
	protected abstract void OnUpdate (float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate (float factor)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate (float factor)
	{
		transform.localEulerAngles = from * (1f - factor) + to * factor;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate (float factor)
	{
		GetComponent<UIWidget> ().alpha = from * (1f - factor) + to * factor;
	}
}
