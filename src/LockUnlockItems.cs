using UnityEngine;

/// <summary>
/// Lock state of an item that a purchase or the mini game unlocks; an unlocked item is saved as
/// "True" under its PlayerPrefs key.
/// </summary>
public class LockUnlockItems : MonoBehaviour
{
	public string key;
	public bool isLocked;
	public GameObject lockIcon;

	public void SaveData ()
	{
		isLocked = false;
		PlayerPrefs.SetString (key, "True");
		PlayerPrefs.Save ();
	}

	public void applyUIChanges ()
	{
		if (PlayerPrefs.GetString (key) == "True")
			isLocked = false;
		if (lockIcon != null)
			lockIcon.SetActive (isLocked);
	}

	/// <summary>
	/// Takes the saved entry's key and state; where there is no entry yet, this item becomes it.
	/// </summary>
	public void makeClone (ref LockUnlockItems data)
	{
		if (data == null)
		{
			data = this;
			return;
		}
		key = data.key;
		isLocked = data.isLocked;
	}
}
