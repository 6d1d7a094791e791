/*
 * On click it logs a "Get_Full_Version_Pressed" analytics event and opens the Android market page
 * for the full version's bundle identifier.
 */
using UnityEngine;

public class GetTheFullVersion : MonoBehaviour {
	
	private void Clicked() {
		FlurryAndroid.logEvent("Get_Full_Version_Pressed");
		Application.OpenURL("market://details?id=" + PlayerPreference.bundleIdentifierFull);
	}
}
