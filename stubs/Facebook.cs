// Stand-in for the Facebook SDK's app events: kept in order and printed, nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public static class FB
{
	public static class AppEvents
	{
		public static readonly List<(string name, float? valueToSum, Dictionary<string, object> parameters)> logged = new List<(string, float?, Dictionary<string, object>)> ();

		public static void LogEvent (string logEvent, float? valueToSum, Dictionary<string, object> parameters)
		{
			logged.Add ((logEvent, valueToSum, parameters));
			Debug.Log ("FB event " + logEvent + " " + valueToSum + " " + (parameters == null ? "" : string.Join (", ", parameters)));
		}
	}
}

public static class FBEventName
{
	public const string Rate = "fb_mobile_rate";
}
