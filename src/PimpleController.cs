/*
 * Runs a pimple-popping tool from a child object of the tool. When the child's trigger meets one
 * of three named pimples, the tool stops dragging and its matching position tween moves it from
 * where it is to that pimple. When that tween finishes, RemovingPimple plays the popper sound and
 * a rotation. After the rotation, HidePimples hands control back, fades the pimples done so far
 * and, once all three flags are set, disables the tool and tells the object tagged Level1 that
 * pimpleStick is done.
 */
using UnityEngine;

public class PimpleController : MonoBehaviour {
	
	/// <summary>
	/// These flags are set when a pimple is reached and are never cleared in this class. They
	/// choose which arrows PimpleSickPressed shows and when the task counts as complete.
	/// </summary>
	private bool isChinPimple;
	private bool isShoulderPimple;
	private bool isLegPimple;
	public GameObject pimpleArrow1;
	public GameObject pimpleArrow2;
	public GameObject pimpleArrow3;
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
			isChinPimple = true;
			// Disabling the tool's collider and the pimple's collider stops further trigger events
			// from starting another approach while the tween runs.
			transform.parent.collider.enabled = false;
			col.enabled = false;
			transform.parent.GetComponent<UIDragObject>().mPressed = false;
			transform.parent.GetComponent<UIDragObject>().enabled = false;
			transform.parent.GetComponent<ToolController>().inUse = true;
			transform.parent.GetComponent<ToolController>().CancelInvoke("ShowNormalSprite");
			transform.parent.GetComponent<ToolController>().enabled = false;
			// TweenPosition indexes 1, 2 and 3 on the parent belong to the first, second and third
			// pimple. Only from is rewritten, so each tween's target stays as set on the
			// component.
			transform.parent.GetComponents<TweenPosition>()[1].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition>()[1].PlayForward();
			// RemovingPimple is added as a finish callback, so the popping step runs once the tool
			// arrives.
			transform.parent.GetComponents<TweenPosition>()[1].AddOnFinished(RemovingPimple);
			
		}
		if(col.name == colNameTwo.name)
		{
			HidePointingArrows();
			isShoulderPimple = true;
			transform.parent.collider.enabled = false;
			col.enabled = false;
			transform.parent.GetComponent<UIDragObject>().mPressed = false;
			transform.parent.GetComponent<UIDragObject>().enabled = false;
			transform.parent.GetComponent<ToolController>().inUse = true;
			transform.parent.GetComponent<ToolController>().CancelInvoke("ShowNormalSprite");
			transform.parent.GetComponent<ToolController>().enabled = false;
			transform.parent.GetComponents<TweenPosition>()[2].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition>()[2].PlayForward();
			transform.parent.GetComponents<TweenPosition>()[2].AddOnFinished(RemovingPimple);
		}
		if(col.name == colNameThree.name)
		{
			HidePointingArrows();
			isLegPimple = true;
			transform.parent.collider.enabled = false;
			col.enabled = false;
			transform.parent.GetComponent<UIDragObject>().mPressed = false;
			transform.parent.GetComponent<UIDragObject>().enabled = false;
			transform.parent.GetComponent<ToolController>().inUse = true;
			transform.parent.GetComponent<ToolController>().CancelInvoke("ShowNormalSprite");
			transform.parent.GetComponent<ToolController>().enabled = false;
			transform.parent.GetComponents<TweenPosition>()[3].from = transform.parent.localPosition;
			transform.parent.GetComponents<TweenPosition>()[3].PlayForward();
			transform.parent.GetComponents<TweenPosition>()[3].AddOnFinished(RemovingPimple);
		}
	}
	
	void RemovingPimple()
	{
		// The sound plays and the rotation starts together; HidePimples is chained to the
		// rotation's finish.
		Singleton<SoundManager>.Instance.PlayPimplePopperSound();
		transform.parent.GetComponent<TweenRotation>().PlayForward();			
		transform.parent.GetComponent<TweenRotation>().AddOnFinished(HidePimples);
	}

	void HidePimples()
	{
		// The rotation is rewound to its start, and the collider, dragging and ToolController are
		// turned back on. OnPress(false) leaves the tool in the released state.
		transform.parent.collider.enabled = true;
		transform.parent.GetComponent<TweenRotation>().ResetToBeginning();
		transform.parent.GetComponent<UIDragObject>().enabled = true;
		transform.parent.GetComponent<ToolController>().inUse = false;
		transform.parent.GetComponent<ToolController>().enabled = true;
		transform.parent.GetComponent<ToolController>().OnPress(false);
		
		// Every pimple whose flag is set gets its alpha tween played, not only the one just
		// reached.
		if(isChinPimple)
		{
			colNameOne.GetComponent<TweenAlpha>().PlayForward();	
		}
		if(isShoulderPimple)
		{
			colNameTwo.GetComponent<TweenAlpha>().PlayForward();	
		}
		if(isLegPimple)
		{
			colNameThree.GetComponent<TweenAlpha>().PlayForward();	
		}
		
		// Only when all three are done is the collider switched off again, so after one or two
		// pimples the tool stays usable.
		if(isChinPimple && isShoulderPimple && isLegPimple)
		{
			transform.parent.collider.enabled = false;
			GameObject.FindGameObjectWithTag("Level1").SendMessage("ToolsUtilizationDone", "pimpleStick", SendMessageOptions.DontRequireReceiver);
		}
		ShowSmilyFace();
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
	
	/// <summary>
	/// Arrows point only to pimples not yet popped. The face smiles and turns sad after three
	/// seconds.
	/// </summary>
	public void PimpleSickPressed()
	{
		transform.parent.GetComponent<UISprite>().depth = 7;
		if(!isChinPimple)
		{
			pimpleArrow1.SetActive(true);
		}
		if(!isShoulderPimple)
		{
			pimpleArrow2.SetActive(true);
		}
		if(!isLegPimple)
		{
			pimpleArrow3.SetActive(true);
		}
		faceExpression.GetComponent<UISprite>().spriteName = "face_smile_expression";
 		faceExpression.GetComponent<UISprite>().MakePixelPerfect();
		Invoke("ShowSadFaceExpression", 3f);		
	}
	
	public void PimpleSickReleased()
	{
		// Releasing disables dragging and drops the depth from 7 back to 6.
		transform.parent.GetComponent<UIDragObject>().enabled = false;
		transform.parent.GetComponent<UISprite>().depth = 6;
		HidePointingArrows();
		ShowSadFaceExpression();
	}
	
	void HidePointingArrows()
	{
		pimpleArrow1.SetActive(false);
		pimpleArrow2.SetActive(false);
		pimpleArrow3.SetActive(false);
	}
}
