/*
 * Opens the history view: it plays the click sound, resets the sibling "history-picture" picture
 * changer and logs an "About_Views" analytics event.
 */
using UnityEngine;

public class BHistory : MonoBehaviour {
	
	private PictureChanger pictureChanger;

	// Use this for initialization
	void Start () {
		pictureChanger = transform.parent.FindChild("history-picture").GetComponent<PictureChanger>();
	}
	
	void Clicked () {
		AM.Instance.Play("button-click-play");
		pictureChanger.Reset();
		FlurryAndroid.logEvent("About_Views");
	}
}
