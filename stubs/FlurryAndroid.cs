// Stands in for FlurryAndroid, the Flurry analytics service (not rebuilt): each call is written to the log.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAndroid {
	public static void logEvent(string eventName) {
		Debug.Log("Flurry logEvent " + eventName);
	}

	public static void logEvent(string eventName, Dictionary<string, string> parameters) {
		string line = "Flurry logEvent " + eventName;
		foreach (KeyValuePair<string, string> pair in parameters)
			line += " " + pair.Key + "=" + pair.Value;
		Debug.Log(line);
	}

	public static void onStartSession(string apiKey, bool option1, bool option2) {
		Debug.Log("Flurry onStartSession " + apiKey + " " + option1 + " " + option2);
	}

	public static void onEndSession() {
		Debug.Log("Flurry onEndSession");
	}

	public static void setContinueSessionMillis(long milliseconds) {
		Debug.Log("Flurry setContinueSessionMillis " + milliseconds);
	}
}
