// Stand-in for the GameAnalytics service: a design event is written to the log, nothing is sent.
using UnityEngine;

public static class GameAnalytics
{
	public static void NewDesignEvent(string eventName, float eventValue)
	{
		Debug.Log("[analytics] " + eventName + " " + eventValue);
	}
}
