// Stand-in for the analytics service (GameAnalyticsSDK): design events are logged and kept, not sent.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static readonly List<string> events = new List<string>();

		public static void NewDesignEvent(string eventName) { Debug.Log("GameAnalytics: " + eventName); events.Add(eventName); }
	}
}
