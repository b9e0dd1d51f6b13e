/*
 * Powder bottle tool with four burn targets. Pressing it shows arrows to untreated burns and a
 * smiling face. Dropping it on a burn sets that burn's flag, locks the tool and runs an Invoke
 * chain: a move tween to the burn (TweenPosition 1-4), a rotation, a shaking tween (slot 5) with
 * powder particles and burn fades, then a reset. The reset turns off the particles of treated
 * burns and restores the tool. Once all four flags are set, it disables the bottle and notifies
 * the Level4 object with "powder".
 */
using UnityEngine;

public class PowderBottleController : MonoBehaviour
{

	/// <summary>
	/// There is one flag per burn. Each is set on contact and never cleared, so later passes replay
	/// the fade and particle-off for burns already treated.
	/// </summary>
	private bool isBurn1;
	private bool isBurn2;
	private bool isBurn3;
	private bool isBurn4;

	public GameObject powderArrow1;
	public GameObject powderArrow2;
	public GameObject powderArrow3;
	public GameObject powderArrow4;

	public GameObject burnParticle1;
	public GameObject burnParticle2;
	public GameObject burnParticle3;
	public GameObject burnParticle4;

	public GameObject faceExpression;

	public GameObject colNameOne;
	public GameObject colNameTwo;
	public GameObject colNameThree;
	public GameObject colNameFour;

	public Vector3 pos;

	public GameObject powderParticle;

	void OnTriggerEnter (Collider col)
	{
		print ("Level 4 powder");

		// The four branches differ only in the flag and the tween slot, 1 to 4; slot 0 is not used
		// here.
		if (col.name == colNameOne.name) {
			HidePointingArrows ();
			isBurn1 = true;
			col.enabled = false;
			transform.parent.collider.enabled = false;
			// Clearing mPressed and disabling dragging ends the current drag, so the bottle cannot
			// be moved during the animation.
			transform.parent.GetComponent<UIDragObject> ().mPressed = false;
			transform.parent.GetComponent<UIDragObject> ().enabled = false;
			transform.parent.GetComponent<ToolController> ().inUse = true;
			// Cancels the tool's pending ShowNormalSprite call and disables the ToolController for
			// the length of the animation.
			transform.parent.GetComponent<ToolController> ().CancelInvoke ("ShowNormalSprite");
			transform.parent.GetComponent<ToolController> ().enabled = false;
			transform.parent.GetComponents<TweenPosition> () [1].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition> () [1].PlayForward ();
			// Timing from contact: rotation at +1 s, shaking at +2 s, powder particles at +2.7 s,
			// reset at +6 s.
			this.Invoke ("PlayRotationAnim", 1);
		}

		if (col.name == colNameTwo.name) {
			HidePointingArrows ();
			isBurn2 = true;
			col.enabled = false;
			transform.parent.collider.enabled = false;
			transform.parent.GetComponent<UIDragObject> ().mPressed = false;
			transform.parent.GetComponent<UIDragObject> ().enabled = false;
			transform.parent.GetComponent<ToolController> ().inUse = true;
			transform.parent.GetComponent<ToolController> ().CancelInvoke ("ShowNormalSprite");
			transform.parent.GetComponent<ToolController> ().enabled = false;
			transform.parent.GetComponents<TweenPosition> () [2].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition> () [2].PlayForward ();
			this.Invoke ("PlayRotationAnim", 1);
		}

		if (col.name == colNameThree.name) {
			HidePointingArrows ();
			isBurn3 = true;
			col.enabled = false;
			transform.parent.collider.enabled = false;
			transform.parent.GetComponent<UIDragObject> ().mPressed = false;
			transform.parent.GetComponent<UIDragObject> ().enabled = false;
			transform.parent.GetComponent<ToolController> ().inUse = true;
			transform.parent.GetComponent<ToolController> ().CancelInvoke ("ShowNormalSprite");
			transform.parent.GetComponent<ToolController> ().enabled = false;
			transform.parent.GetComponents<TweenPosition> () [3].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition> () [3].PlayForward ();
			this.Invoke ("PlayRotationAnim", 1);
		}

		if (col.name == colNameFour.name) {
			HidePointingArrows ();
			isBurn4 = true;
			col.enabled = false;
			transform.parent.collider.enabled = false;
			transform.parent.GetComponent<UIDragObject> ().mPressed = false;
			transform.parent.GetComponent<UIDragObject> ().enabled = false;
			transform.parent.GetComponent<ToolController> ().inUse = true;
			transform.parent.GetComponent<ToolController> ().CancelInvoke ("ShowNormalSprite");
			transform.parent.GetComponent<ToolController> ().enabled = false;
			transform.parent.GetComponents<TweenPosition> () [4].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition> () [4].PlayForward ();
			this.Invoke ("PlayRotationAnim", 1);
		}
	}

	void PlayRotationAnim ()
	{
		transform.parent.GetComponent<TweenRotation> ().PlayForward ();
		this.Invoke ("PlayPingPongAnim", 1);
	}

	void PlayPingPongAnim ()
	{
		transform.parent.GetComponents<TweenPosition> () [5].from = transform.parent.localPosition;
		// Tween 5 moves between the current position and a point offset by (35, 45). It keeps
		// running until ResetPowderBottle disables it.
		transform.parent.GetComponents<TweenPosition> () [5].to = new Vector3 (transform.parent.localPosition.x + 35, transform.parent.localPosition.y + 45, 0);
		transform.parent.GetComponents<TweenPosition> () [5].enabled = true;
		this.Invoke ("ShowPowderParticle", 0.7f);
		// Cancels a sad face still pending from ShowSmilyFace, so the open face set next stays
		// while powdering.
		this.CancelInvoke ("ShowSadFaceExpression");
		ShowOpenFaceExpression ();
		// Every flagged burn fades, including burns treated on earlier passes.
		if (isBurn1) {
			colNameOne.GetComponent<TweenAlpha> ().PlayForward ();
		}
		if (isBurn2) {
			colNameTwo.GetComponent<TweenAlpha> ().PlayForward ();
		}
		if (isBurn3) {
			colNameThree.GetComponent<TweenAlpha> ().PlayForward ();
		}
		if (isBurn4) {
			colNameFour.GetComponent<TweenAlpha> ().PlayForward ();
		}
		
		this.Invoke ("ResetPowderBottle", 4);
	}

	void ShowPowderParticle ()
	{
		powderParticle.particleEmitter.emit = true;
	}

	void ResetPowderBottle ()
	{
		// Reverses the lock from OnTriggerEnter: it stops the particles and the shaking, then
		// re-enables the collider, dragging and the tool.
		powderParticle.particleEmitter.emit = false;
		transform.parent.GetComponents<TweenPosition> () [5].enabled = false;
		transform.parent.collider.enabled = true;
		transform.parent.GetComponent<UIDragObject> ().enabled = true;
		transform.parent.GetComponent<ToolController> ().inUse = false;
		transform.parent.GetComponent<ToolController> ().enabled = true;
		transform.parent.GetComponent<ToolController> ().OnPress (false);
		if (isBurn1) {
			burnParticle1.SetActive (false);
		}
		if (isBurn2) {
			burnParticle2.SetActive (false);
		}
		if (isBurn3) {
			burnParticle3.SetActive (false);
		}
		if (isBurn4) {
			burnParticle4.SetActive (false);
		}
		ShowSmilyFace ();
		// Only when all four burns are flagged does the bottle lose its collider again, overriding
		// the re-enable above.
		if (isBurn1 && isBurn2 && isBurn3 && isBurn4) {
			transform.parent.collider.enabled = false;	
			GameObject.FindGameObjectWithTag ("Level4").SendMessage ("ToolsUtilizationDone", "powder", SendMessageOptions.DontRequireReceiver);
		}
		// Rotation is reset last so the next drop replays it from its start.
		transform.parent.GetComponent<TweenRotation> ().ResetToBeginning ();
	}

	void ShowSmilyFace ()
	{
		faceExpression.GetComponent<UISprite> ().spriteName = "face_simple_expression";
		faceExpression.GetComponent<UISprite> ().MakePixelPerfect ();
		// The smiling face turns sad after 2.5 s unless PlayPingPongAnim cancels the call first.
		this.Invoke ("ShowSadFaceExpression", 2.5f);
	}

	void ShowSadFaceExpression ()
	{
		faceExpression.GetComponent<UISprite> ().spriteName = "face_sad_expression";
		faceExpression.GetComponent<UISprite> ().MakePixelPerfect ();
	}

	void ShowOpenFaceExpression ()
	{
		faceExpression.GetComponent<UISprite> ().spriteName = "face_open_expression";
		faceExpression.GetComponent<UISprite> ().MakePixelPerfect ();
	}

	void HidePointingArrows ()
	{
		powderArrow1.SetActive (false);
		powderArrow2.SetActive (false);
		powderArrow3.SetActive (false);
		powderArrow4.SetActive (false);
	}

	/// <summary>
	/// Depth 7 lifts the bottle above other widgets while held, and only the arrows for untreated
	/// burns are shown.
	/// </summary>
	public void PowderBottlePressed ()
	{
		transform.parent.GetComponent<UISprite> ().depth = 7;
		if (!isBurn1) {
			powderArrow1.SetActive (true);
		}
		if (!isBurn2) {
			powderArrow2.SetActive (true);
		}
		if (!isBurn3) {
			powderArrow3.SetActive (true);
		}
		if (!isBurn4) {
			powderArrow4.SetActive (true);
		}
		
		ShowSmilyFace ();
	}

	public void PowderBottleReleased ()
	{
		// Releasing anywhere disables dragging, restores depth 6, hides all arrows and shows the
		// sad face.
		transform.parent.GetComponent<UIDragObject> ().enabled = false;
		transform.parent.GetComponent<UISprite> ().depth = 6;
		HidePointingArrows ();
		ShowSadFaceExpression ();
	}
}
