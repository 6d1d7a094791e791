/*
 * Menu button: after the base click sound it disables its collider, sets
 * PlayerPreference.fromLevel and loads the main menu.
 */
using UnityEngine;

public class BMenu : Button {
	
	protected override void OnClick() {
		base.OnClick();
		collider.enabled = false;
		
		PlayerPreference.fromLevel = true;
		
		LevelLoader.Instance.MainMenu();
	}
}
