// Stand-in for the Chartboost ad service: a more-apps request is printed and recorded.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ("Default");
		private readonly string location;

		private CBLocation (string location)
		{
			this.location = location;
		}

		public override string ToString ()
		{
			return location;
		}
	}

	public static class Chartboost
	{
		public static readonly List<string> requests = new List<string> ();

		/// <summary>
		/// Unlike Chartboost, no More Apps page appears.
		/// </summary>
		public static void showMoreApps (CBLocation location)
		{
			requests.Add ("showMoreApps " + location);
			Debug.Log ("Chartboost: showMoreApps " + location);
		}
	}
}
