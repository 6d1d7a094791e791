/*
 * Loads the saved game state on Awake; on focus changes it restarts the analytics session and
 * resumes or stops the timer of a cave scene.
 */
using UnityEngine;

public class Initializer : MonoBehaviour {
	void Awake() {
		PlayerPreference.Initialize();
	}

	void OnApplicationFocus(bool focusState) {
		if(focusState) {
			FlurryAndroid.setContinueSessionMillis(1);
			FlurryAndroid.onStartSession(PlayerPreference.ApiKey, false, true);
			// Only scenes whose name contains "cave" are timed, as in LevelLoader, which starts
			// the timer after loading one.
			if(Application.loadedLevelName.Contains("cave")) {
				Timer.Resume(Application.loadedLevelName);
			}
		} else {
			if(Application.loadedLevelName.Contains("cave")) {
				Timer.Stop(Application.loadedLevelName);
			}
		}
	}

	void Update() {
		if(Input.GetKeyDown(KeyCode.Home)) {
			FlurryAndroid.logEvent("Home_Pressed");
		}
	}
}
