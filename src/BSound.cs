/*
 * Sound toggle: Start copies the saved soundOn flag onto the toggle button, and each click reads
 * the toggle's state, sets the global listener volume to 1 or 0 and saves that state.
 */
using UnityEngine;

public class BSound : Button {
	
	private tk2dUIItem button;
	
	private void Awake() {
		button = GetComponent<tk2dUIItem>();
	}
	
	private void Start() {
		GetComponent<tk2dUIToggleButton>().IsOn = PlayerPreference.soundOn;
	}
	
	private void OnEnable () {
		button.OnClick += OnClick;
	}
	
	private void OnDisable () {
		button.OnClick -= OnClick;
	}
	
	protected override void OnClick() {
		base.OnClick();
		
		bool isOn = GetComponent<tk2dUIToggleButton>().IsOn;
		
		// Only turning sound off logs an analytics event.
		if (!isOn) {
			FlurryAndroid.logEvent("Sound_Off_Pressed");
		}
		
		AudioListener.volume = isOn ? 1.0f : 0.0f;
		PlayerPreference.soundOn = isOn;
	}
}
