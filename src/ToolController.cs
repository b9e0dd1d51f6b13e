using UnityEngine;

/// <summary>
/// A draggable tool or piece. A press lets it be dragged and sends pressMessage to target; a
/// release sends releaseMessage and carries it back to where it started with its first
/// TweenPosition, then ShowNormalSprite restores its sprite. Both messages pass the tool itself.
/// </summary>
public class ToolController : MonoBehaviour
{
	public bool inUse;
	public GameObject target;
	public string pressMessage;
	public string releaseMessage;

	private Vector3 startPosition;
	private string normalSprite;

	void Start ()
	{
		startPosition = transform.localPosition;
		if (GetComponent<UISprite> () != null)
			normalSprite = GetComponent<UISprite> ().spriteName;
		if (target == null)
			target = gameObject;
	}

	public void OnPress (bool isPressed)
	{
		if (inUse)
			return;
		if (isPressed)
		{
			CancelInvoke ("ShowNormalSprite");
			GetComponent<UIDragObject> ().enabled = true;
			target.SendMessage (pressMessage, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			target.SendMessage (releaseMessage, gameObject, SendMessageOptions.DontRequireReceiver);
			TweenPosition back = GetComponents<TweenPosition> () [0];
			back.from = transform.localPosition;
			back.to = startPosition;
			back.ResetToBeginning ();
			back.PlayForward ();
			Invoke ("ShowNormalSprite", back.duration);
		}
	}

	void ShowNormalSprite ()
	{
		if (GetComponent<UISprite> () != null)
		{
			GetComponent<UISprite> ().spriteName = normalSprite;
			GetComponent<UISprite> ().MakePixelPerfect ();
		}
	}
}
