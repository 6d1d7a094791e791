/*
 * Base for click buttons: OnClick plays the click sound, and subclasses call base.OnClick to keep
 * that sound.
 */
using UnityEngine;

public class Button : MonoBehaviour {

	protected virtual void OnClick() {
		AM.Instance.Play("button-click-play");
	}
}
