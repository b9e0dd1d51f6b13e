/*
 * Runs a crown cleaning popup that completes when both the spray and the towel report their dirt
 * removed, in either order. The second report plays the done particles for one second and closes
 * the popup after one second. Closing tells the Level4 object only when both were done, so closing
 * early with the cross button just pops the menu.
 */
using UnityEngine;

public class CrownDirtWindow :  BaseMenu
{
	private int count;
	private bool isSprayDone;
	private bool isTowelDone;
	public GameObject basePopup,handPointer,doneParticles;
	
	public void CrossBtnCallback()
	{
		basePopup.GetComponent<TweenScale>().PlayReverse();
		Invoke("HidePopUp",1);
	}
	
	void HidePopUp()
	{
		//if both tasks are done notify the level
		if(isSprayDone && isTowelDone)
		{
			GameObject.FindWithTag("Level4").SendMessage("CrownDirtDone",SendMessageOptions.DontRequireReceiver);
		}
		
		Singleton<MenuManager>.Instance.PopMenu();
	}
	
	public void SprayDirtRemoveDone()
	{
		isSprayDone = true;
		if(isSprayDone && isTowelDone)
		{
			ShowDoneParticle();
			Invoke("CrossBtnCallback",1);
		}
	}
	
	public void TowelDirtRemoveDone()
	{
		isTowelDone = true;
		if(isSprayDone && isTowelDone)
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
		tool.GetComponent<UISprite>().depth = 14;
	}
	
	public void ToolReleased(GameObject tool)
	{
		tool.GetComponent<UISprite>().depth = 13;
	}
}
