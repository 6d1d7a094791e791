/*
 * Pulses every child's Fader: 1 s after Start all of them fade from 1 to 0.6, then 1 s later back
 * to 1, and the cycle goes on through alternating Invoke calls.
 */
using UnityEngine;

public class GlowLight : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Invoke("FadeOut", 1.0f);
	}
	
	private void FadeOut() {
		foreach(Transform transform in transform) {
			// Every child must have a Fader component.
			transform.GetComponent<Fader>().FadeOut(iTween.Hash("from", 1.0f, "to", 0.6f));
		}
		Invoke("FadeIn", 1.0f);
	}
	
	private void FadeIn() {
		foreach(Transform transform in transform) {
			transform.GetComponent<Fader>().FadeIn(iTween.Hash("from", 0.6f, "to", 1.0f));
		}
		Invoke("FadeOut", 1.0f);
	}
}
