// Stand-in for the Google Analytics plug-in: each hit is printed and recorded, none is sent.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public readonly List<string> hits = new List<string> ();

	public void LogScreen (string title)
	{
		Hit ("screen " + title);
	}

	public void LogEvent (string eventCategory, string eventAction, string eventLabel, long value)
	{
		Hit ("event " + eventCategory + "|" + eventAction + "|" + eventLabel + "|" + value);
	}

	void Hit (string hit)
	{
		hits.Add (hit);
		Debug.Log ("Analytics: " + hit);
	}
}
