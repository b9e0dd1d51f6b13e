/*
 * When the dragged pump reaches colName, it stops further triggers and dragging and plays its
 * second position tween from where it was dropped. After one second, it swaps the character for
 * the pump animation object and hides itself.
 */
using UnityEngine;

public class VaccumPumpController : MonoBehaviour {
	
	public GameObject colName;
	public GameObject character;
	public GameObject vaccumPumpAnim;
	
	void OnTriggerEnter(Collider col)
	{
		print("Level 3 pump");
		if(col.name == colName.name)
		{
			transform.collider.enabled = false;
			transform.GetComponent<UIDragObject>().enabled = false;
			transform.GetComponent<ToolController>().inUse = true;
			transform.GetComponent<ToolController>().enabled = false;
			// Index 1 is the second TweenPosition on this object; starting it from the current
			// position avoids a jump.
			transform.GetComponents<TweenPosition>()[1].from = transform.localPosition;
			transform.GetComponents<TweenPosition>()[1].PlayForward();
			Invoke("ShowVaccumPumpImage",1.0f);
		}
	}
	
	void ShowVaccumPumpImage()
	{
		vaccumPumpAnim.SetActive(true);
		character.SetActive(false);
		transform.gameObject.SetActive(false);
	}
}
