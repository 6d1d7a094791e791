/*
 * Shows the intro on first run only: the flag is cleared and saved before loading it, and later
 * runs go to the main menu.
 */
using UnityEngine;

public class IntroLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(PlayerPreference.gameDto.showIntro) {
			PlayerPreference.gameDto.showIntro = false;
			PlayerPreference.Save();
			LevelLoader.Instance.Intro();
		} else {
			LevelLoader.Instance.MainMenu();
		}
	}
	
}
