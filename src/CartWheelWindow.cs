/*
 * Runs a wheel repair popup with two tasks: four NailPullingDone messages finish the nails, and
 * one DirtRemoveDone finishes the dirt, in either order. The message that completes the second
 * task plays the done particles for a second and closes the popup a second later. Closing notifies
 * the Level5 object only if both tasks were done.
 */
using UnityEngine;

public class CartWheelWindow :  BaseMenu
{
	private int count;
	Collider[] colliders;
	bool isNailPullingDone;
	bool isDirtRemoveDone;
	public GameObject towel;
	public GameObject basePopup,handPointer,doneParticles;

	void Start()
	{
		// The towel starts unusable and becomes draggable two seconds after the popup starts.
		Invoke("EnableTowelCollider",2);
	}
	
	void EnableTowelCollider()
	{
		towel.collider.enabled = true;
	}
	public void CrossBtnCallback()
	{
		colliders = transform.GetComponentsInChildren<Collider>();
		foreach(Collider c in colliders)
		{
			c.enabled = false;
		}
		towel.collider.enabled = false;
		basePopup.GetComponent<TweenScale>().PlayReverse();
		Invoke("HidePopUp",1);
	}
	
	void HidePopUp()
	{
		//if both tasks are done notify the level
		if(isNailPullingDone && isDirtRemoveDone)
		{
			GameObject.FindWithTag("Level5").SendMessage("CartWheelRepairingDone",SendMessageOptions.DontRequireReceiver);
		}
		
		Singleton<MenuManager>.Instance.PopMenu();
	}
	
	void NailPullingDone()
	{
		// Only the fourth nail sets the flag, and later calls leave it true.
		if(++count == 4)
		{
			isNailPullingDone = true;
		}
		if(isNailPullingDone && isDirtRemoveDone)
		{
			ShowDoneParticle();
			Invoke("CrossBtnCallback",1);
		}
	}
	
	void DirtRemoveDone()
	{
		isDirtRemoveDone = true;
		if(isNailPullingDone && isDirtRemoveDone)
		{
			ShowDoneParticle();
			Invoke("CrossBtnCallback",1);
		}
	}
	
	void ShowDoneParticle()
	{
		doneParticles.particleEmitter.emit = true;
		Invoke("HideDoneParticle",1);
	}
	void HideDoneParticle()
	{
		doneParticles.particleEmitter.emit = false;
	}
	
	public void ToolPressed(GameObject tool)
	{
		handPointer.SetActive(false);
		tool.GetComponent<UISprite>().depth = 15;
	}
	
	public void ToolReleased(GameObject tool)
	{
		tool.GetComponent<UISprite>().depth = 14;
	}
}
