/*
 * On click it logs a "Vote_Pressed" analytics event and opens the Android market page for the full
 * version's bundle identifier.
 */
using UnityEngine;

public class Vote : MonoBehaviour {
	
	private void Clicked() {
		FlurryAndroid.logEvent("Vote_Pressed");
		Application.OpenURL("market://details?id=" + PlayerPreference.bundleIdentifierFull);
	}
}
