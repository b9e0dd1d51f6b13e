/*
 * Plays a timed syrup-feeding sequence once the bottle reaches the collider named colName. The
 * bottle is locked in place and moved by its second position tween. A chain of Invoke calls spaced
 * one second apart then runs the spoon, tilt, drop, syrup, drinking and hiding steps. Each step
 * schedules the next one by name, so the order lives in those Invoke strings. Near the end, the
 * object tagged Level1 learns that syrupBottle is done, the body fades, bigFootBody appears, and
 * the face smiles and then turns sad.
 */
using UnityEngine;

public class SyrupBottleController : MonoBehaviour {
	
	public GameObject syrupBottleArrow;
	public GameObject faceExpression;
	public GameObject colName;
	public GameObject spoon;
	public GameObject syrupDrop;
	public GameObject syrup;
	public GameObject body;
	public GameObject bigFootBody;
	public Vector3 pos;
	public GameObject syrupParticles;
	
	void OnTriggerEnter (Collider col)
	{	
		if(col.name == colName.name)
		{
			// SyrupBottleReleased runs first: it stops the particles, disables dragging, lowers
			// the depth and hides the arrow, as if the user let go.
			SyrupBottleReleased();
			syrupBottleArrow.SetActive(false);
			col.enabled = false;
			transform.collider.enabled = false;
			transform.GetComponent<UIDragObject>().mPressed = false;
			transform.GetComponent<UIDragObject>().enabled = false;
			transform.GetComponent<ToolController>().inUse = true;
			transform.GetComponent<ToolController>().CancelInvoke("ShowNormalSprite");
			transform.GetComponent<ToolController>().enabled = false;
			// Index 1 is the approach tween. Setting from to the current position makes the move
			// start where the bottle was dropped.
			transform.GetComponents<TweenPosition>()[1].from = transform.localPosition;
			transform.GetComponents<TweenPosition>()[1].PlayForward();
			// Each step waits one second. Counting PlaySpoonAnimation, PlayRotationAnimation,
			// ShowSyrupDrop, HideDrop, MovingSpoon, DrinkingSyrup, HidingSpoon and ShowSmilyFace,
			// the smile appears about eight seconds after contact.
			Invoke("PlaySpoonAnimation", 1f);
		}
	}
	
	void PlaySpoonAnimation()
	{
		spoon.GetComponent<TweenScale>().PlayForward();
		Invoke("PlayRotationAnimation", 1f);	
	}
	
	void PlayRotationAnimation()
	{
		transform.GetComponent<TweenRotation>().PlayForward();	
		Invoke("ShowSyrupDrop",1f);		
	}
	
	void ShowSyrupDrop()
	{
		syrupDrop.SetActive(true);	
		Invoke ("HideDrop", 1f);
	}
	
	void HideDrop()
	{
		syrupDrop.GetComponent<TweenAlpha>().PlayForward();
		syrup.GetComponent<TweenScale>().PlayForward();
		Invoke("MovingSpoon", 1f);
	}
	
	void MovingSpoon()
	{
		transform.GetComponent<TweenRotation>().PlayReverse();
		// The target's own sprite, colName, switches to face_open_expression while the bottle's
		// rotation plays in reverse.
		colName.GetComponent<UISprite>().spriteName = "face_open_expression";
 		colName.GetComponent<UISprite>().MakePixelPerfect();
		spoon.GetComponent<TweenPosition>().PlayForward();
		Invoke("DrinkingSyrup", 1f);
	}
	
	void DrinkingSyrup()
	{
		// The tool is marked released here, but its collider, dragging and ToolController stay
		// disabled from OnTriggerEnter; nothing in this class turns them back on.
		transform.GetComponent<ToolController>().inUse = false;
		transform.GetComponent<ToolController>().OnPress(false);
		syrup.GetComponent<TweenScale>().PlayReverse();
		Invoke("HidingSpoon", 1f);		
	}
	
	void HidingSpoon()
	{
		// The completion message goes out before the body fade and the spoon shrink, one second
		// before the smile.
		GameObject.FindGameObjectWithTag("Level1").SendMessage("ToolsUtilizationDone", "syrupBottle", SendMessageOptions.DontRequireReceiver);
		body.GetComponent<TweenAlpha>().PlayForward();
		bigFootBody.SetActive(true);
		spoon.GetComponent<TweenScale>().PlayReverse();
		Invoke("ShowSmilyFace", 1f);		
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
	
	public void SyrupBottlePressed()
	{
		// Pressing raises the depth, turns on the syrup particles and shows the arrow. The smile
		// reverts to sad after three seconds.
		transform.GetComponent<UISprite>().depth = 7;
		syrupParticles.particleEmitter.emit = true;
		syrupBottleArrow.SetActive(true);
		faceExpression.GetComponent<UISprite>().spriteName = "face_smile_expression";
 		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
		Invoke("ShowSadFaceExpression", 3f);	
	}
	
	public void SyrupBottleReleased()
	{
		transform.GetComponent<UIDragObject>().enabled = false;
		transform.GetComponent<UISprite>().depth = 6;
		syrupParticles.particleEmitter.emit = false;
		syrupBottleArrow.SetActive(false);
		ShowSadFaceExpression();
	}
}
