// Stand-in for the GameAnalytics plug-in (GA.API.Design.NewEvent): design events are recorded in order and logged.
using System.Collections.Generic;
using UnityEngine;

public static class GA {
	public static readonly List<string> Events = new List<string> ();

	public static class API {
		public static class Design {
			public static void NewEvent (string eventName) {
				Events.Add (eventName);
				Debug.Log ("GA design event: " + eventName);
			}
		}
	}
}
