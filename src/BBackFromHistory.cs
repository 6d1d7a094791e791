/*
 * Handles the history screen's back button: it plays the click sound and cancels any pending or
 * repeating "Next" call on the sibling "history-picture" picture changer.
 */
using UnityEngine;

public class BBackFromHistory : MonoBehaviour {

	private PictureChanger pictureChanger;

	// Use this for initialization
	void Start () {
		pictureChanger = transform.parent.FindChild("history-picture").GetComponent<PictureChanger>();
	}
	
	void Clicked () {
		AM.Instance.Play("button-click-play");
		pictureChanger.CancelInvoke("Next");
	}
}
