// Stand-in for the analytics plugin: logs each session and event. Not the plugin.
using UnityEngine;

public static class FlurryWrapper
{
	public static void startSession(string apiKey1, string apiKey2)
	{
		Debug.Log("Flurry session started");
	}

	public static void logEvent(string eventName)
	{
		Debug.Log("Flurry event: " + eventName);
	}

	public static void logEvent(string eventName, bool timed)
	{
		Debug.Log("Flurry event: " + eventName + (timed ? " (timed)" : ""));
	}

	public static void endTimedEvent(string eventName)
	{
		Debug.Log("Flurry timed event ended: " + eventName);
	}
}
