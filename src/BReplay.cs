/*
 * Replay button: it increments the replay counter, stores the current scene name as the previous
 * scene and reloads the current level by its index.
 */
using UnityEngine;

public class BReplay : Button {

	protected override void OnClick() {
		base.OnClick();
		collider.enabled = false;
		
		PlayerPreference.ReplayCounter += 1;
		PlayerPreference.previousScene = Application.loadedLevelName;
		
		Application.LoadLevel(Application.loadedLevel);
	}
}
