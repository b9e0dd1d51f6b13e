// Stand-in for the ad layer: it remembers ads-free in PlayerPrefs and prints the interstitial it would show, none when ads-free.
using System.Collections.Generic;
using UnityEngine;

public static class AdsManager
{
	const string ADS_FREE_KEY = "AdsManager.AdsFree";

	public static readonly List<eGameStates> shownAds = new List<eGameStates> ();

	public static void SetAdsFreeModeEnabled ()
	{
		PlayerPrefs.SetString (ADS_FREE_KEY, "True");
		PlayerPrefs.Save ();
	}

	public static void ShowGameStateAd (eGameStates state)
	{
		if (PlayerPrefs.GetString (ADS_FREE_KEY) == "True")
			return;
		shownAds.Add (state);
		Debug.Log ("Ad: interstitial for " + state);
	}
}
