/*
 * Fades a target texture while spray particles are emitting over it. On release it reports
 * completion once the texture is fully transparent, and turns off this collider.
 */
using UnityEngine;

public class CrownSprayController : MonoBehaviour {
	
	public GameObject colName;
	public float decValue;
	public GameObject sprayParticles;
	public GameObject objToNotify;
	
	void OnTriggerStay(Collider col)
	{
		if(col.name == colName.name)
		{ 
			// This runs on every physics step that the colliders overlap, so the fade speed
			// depends on decValue and on how long the spray stays over the target.
			col.GetComponent<UITexture>().alpha -= decValue;
		}
	}
	
	public void SprayPressed()
	{
		sprayParticles.particleEmitter.emit = true;
		Singleton<SoundManager>.Instance.PlayWaterSpraySound();
	}
	
	public void SprayReleased()
	{
		sprayParticles.particleEmitter.emit = false;
		Singleton<SoundManager>.Instance.StopInGameLoop();
		if(colName.GetComponent<UITexture>().alpha <= 0)
		{
			objToNotify.SendMessage("SprayDirtRemoveDone",SendMessageOptions.DontRequireReceiver);
			transform.collider.enabled=false;
		}
	}
}
