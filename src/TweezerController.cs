/*
 * Runs a tweezer tool from a child object of the tool. Touching one of three named hair targets
 * locks the tool and moves it with that target's position tween. On arrival, PluckingHairs swaps
 * in an applying sprite and starts a rotation and a sound. Two seconds later, StopAnimation
 * restores the sprite, turns on gravity for every target plucked so far and hands control back.
 * When all three flags are set, the tool's collider stays off, Level1 is told tweezer is done, and
 * the targets are deactivated 1.5 seconds later.
 */
using UnityEngine;

public class TweezerController : MonoBehaviour {
	
	/// <summary>
	/// These flags are only ever set to true. They decide which arrows show on press, which targets
	/// fall and when the task is complete.
	/// </summary>
	private bool isEyeHairs;	
	private bool isChinHairs;
	private bool isLegHairs;
	public GameObject tweezerArrow1;
	public GameObject tweezerArrow2;
	public GameObject tweezerArrow3;
	public GameObject faceExpression;
	public GameObject colNameOne;
	public GameObject colNameTwo;
	public GameObject colNameThree;
	public Vector3 pos;
	
	/// <summary>
	/// The three checks are separate ifs on the collider's name. Each branch sets its own flag and
	/// drives its own tween index.
	/// </summary>
	void OnTriggerEnter (Collider col)
	{	
		if(col.name == colNameOne.name)
		{
			HidePointingArrows();
			isEyeHairs = true;
			// Disabling both colliders keeps further trigger events from starting another approach
			// while the tool is moving.
			transform.parent.collider.enabled = false;
			col.enabled = false;
			transform.parent.GetComponent<UIDragObject>().mPressed = false;
			transform.parent.GetComponent<UIDragObject>().enabled = false;
			transform.parent.GetComponent<ToolController>().inUse = true;
			transform.parent.GetComponent<ToolController>().CancelInvoke("ShowNormalSprite");
			transform.parent.GetComponent<ToolController>().enabled = false;
			// TweenPosition indexes 1, 2 and 3 on the parent hold the approach for each target.
			// Resetting from makes each move start at the tool's current spot.
			transform.parent.GetComponents<TweenPosition>()[1].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition>()[1].PlayForward();
			// PluckingHairs is added as a finish callback on that tween.
			transform.parent.GetComponents<TweenPosition>()[1].AddOnFinished(PluckingHairs);
		}
		if(col.name == colNameTwo.name)
		{
			HidePointingArrows();
			isChinHairs = true;
			transform.parent.collider.enabled = false;
			col.enabled = false;
			transform.parent.GetComponent<UIDragObject>().mPressed = false;
			transform.parent.GetComponent<UIDragObject>().enabled = false;
			transform.parent.GetComponent<ToolController>().inUse = true;
			transform.parent.GetComponent<ToolController>().CancelInvoke("ShowNormalSprite");
			transform.parent.GetComponent<ToolController>().enabled = false;
			transform.parent.GetComponents<TweenPosition>()[2].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition>()[2].PlayForward();
			transform.parent.GetComponents<TweenPosition>()[2].AddOnFinished(PluckingHairs);
		}
		if(col.name == colNameThree.name)
		{
			HidePointingArrows();
			isLegHairs = true;
			transform.parent.collider.enabled = false;
			col.enabled = false;
			transform.parent.GetComponent<UIDragObject>().mPressed = false;
			transform.parent.GetComponent<UIDragObject>().enabled = false;
			transform.parent.GetComponent<ToolController>().inUse = true;
			transform.parent.GetComponent<ToolController>().CancelInvoke("ShowNormalSprite");
			transform.parent.GetComponent<ToolController>().enabled = false;
			transform.parent.GetComponents<TweenPosition>()[3].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition>()[3].PlayForward();
			transform.parent.GetComponents<TweenPosition>()[3].AddOnFinished(PluckingHairs);
		}
	}
	
	void PluckingHairs()
	{
		Singleton<SoundManager>.Instance.PlayTweezerSound();
		transform.parent.GetComponent<UISprite>().spriteName = "tweezer_apply_2";
 		transform.parent.GetComponent<UISprite>().MakePixelPerfect();
		transform.parent.GetComponent<TweenRotation>().PlayForward();			
		// The rotation has no finish callback here. StopAnimation halts it by disabling the tween
		// two seconds later.
		Invoke("StopAnimation", 2f);
	}

	void StopAnimation()
	{
		Singleton<SoundManager>.Instance.PlayHairPluckSound();
		transform.parent.GetComponent<TweenRotation>().enabled = false;
		transform.parent.GetComponent<UISprite>().spriteName = "tweezer_apply_1";
 		transform.parent.GetComponent<UISprite>().MakePixelPerfect();
		// The collider is turned back on before the completion check, which switches it off again
		// only when all three targets are done.
		transform.parent.collider.enabled = true;
		if(isEyeHairs)
		{
			// Gravity makes a plucked target's rigidbody drop. Targets done earlier are set to
			// true again, which changes nothing.
			colNameOne.rigidbody.useGravity = true;
		}
		if(isChinHairs)
		{
			colNameTwo.rigidbody.useGravity = true;
		}
		if(isLegHairs)
		{
			colNameThree.rigidbody.useGravity = true;
		}
		if(isEyeHairs && isChinHairs && isLegHairs)
		{
			transform.parent.collider.enabled = false;
			// The targets fall for 1.5 seconds before DisableAllHairs deactivates all three.
			Invoke("DisableAllHairs", 1.5f);
			GameObject.FindGameObjectWithTag("Level1").SendMessage("ToolsUtilizationDone", "tweezer", SendMessageOptions.DontRequireReceiver);
		}
		ShowSmilyFace();
		// Dragging and ToolController are restored at the end, and OnPress(false) leaves the tool
		// in the released state.
		transform.parent.GetComponent<UIDragObject>().enabled = true;
		transform.parent.GetComponent<ToolController>().inUse = false;
		transform.parent.GetComponent<ToolController>().enabled = true;
		transform.parent.GetComponent<ToolController>().OnPress(false);
	}
	
	void DisableAllHairs()
	{
		colNameOne.SetActive(false);
		colNameTwo.SetActive(false);
		colNameThree.SetActive(false);
	}
	
	void ShowSmilyFace()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_smile_expression";
 		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
		Invoke("ShowSadFaceExpression", 2.5f);	
	}
	
	void ShowSadFaceExpression()
	{
		faceExpression.GetComponent<UISprite>().spriteName = "face_sad_expression";
 		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
	}
	
	void HidePointingArrows()
	{
		tweezerArrow1.SetActive(false);
		tweezerArrow2.SetActive(false);
		tweezerArrow3.SetActive(false);
	}
	
	public void TweezerPressed()
	{
		transform.parent.GetComponent<UISprite>().depth = 7;
		if(!isEyeHairs)
		{
			tweezerArrow1.SetActive(true);
		}
		if(!isChinHairs)
		{
			tweezerArrow2.SetActive(true);
		}
		if(!isLegHairs)
		{
			tweezerArrow3.SetActive(true);
		}
		faceExpression.GetComponent<UISprite>().spriteName = "face_smile_expression";
 		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
		Invoke("ShowSadFaceExpression", 3f);		
	}
	
	public void TweezerReleased()
	{
		// Releasing disables dragging and drops the depth from 7 back to 6.
		transform.parent.GetComponent<UIDragObject>().enabled = false;
		transform.parent.GetComponent<UISprite>().depth = 6;
		HidePointingArrows();
		ShowSadFaceExpression();
	}
}
