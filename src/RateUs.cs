using UnityEngine;

public class RateUs : MonoBehaviour {
	public string pkgName;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Opens the store page for pkgName through the market scheme.
	/// </summary>
	void OnClick () {
		//find app in App Store
		if (pkgName != null)
		Application.OpenURL("market://details?id="+pkgName);
	}
}
