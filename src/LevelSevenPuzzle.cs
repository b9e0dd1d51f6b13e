/*
 * Snaps the piece whose name matches colName to pos, locks it, and signals the Level7-tagged
 * object that the game has ended.
 */
using UnityEngine;

public class LevelSevenPuzzle : MonoBehaviour {

	public Vector3 pos;
	public string colName;
	public GameObject doneParticles;

	void OnTriggerEnter(Collider col)
	{
		if(col.name == colName)
		{
			//Play Sparkle Sound
			Singleton<SoundManager>.Instance.PlaySparkleSound();

			// Turning off both colliders and dragging keeps the piece at pos and stops this
			// trigger from firing again.
			transform.collider.enabled = false;
			col.enabled = false;
			col.GetComponent<UIDragObject>().enabled = false;
			col.transform.localPosition = pos;

			doneParticles.particleEmitter.emit = true;
			Invoke("HideDoneParticles" , 1.0f);
			
			GameObject.FindGameObjectWithTag("Level7").SendMessage("GameEnd", SendMessageOptions.DontRequireReceiver);
		}
	}

	void HideDoneParticles()
	{
		doneParticles.particleEmitter.emit = false;
	}
}
