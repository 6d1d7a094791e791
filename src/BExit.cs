/*
 * Exit button: it ends the analytics session, plays the base click sound, disables its own
 * collider and loads the "exit" scene with the extra "1.0" argument.
 */
using UnityEngine;

public class BExit : Button {

	protected override void OnClick() {
		FlurryAndroid.onEndSession();
		base.OnClick();
		collider.enabled = false;
		LevelLoader.Instance.Load("exit", "1.0");
	}
}
