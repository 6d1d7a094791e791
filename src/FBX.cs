/*
 * Starts each animation state at a random time so that copies move out of step, and plays the
 * animation only while it is visible.
 */
using UnityEngine;

public class FBX : MonoBehaviour {

	void Start () {
		foreach (AnimationState state in animation) {
			state.time = UnityEngine.Random.Range(0f, state.length);
		}
	}
	
	void OnBecameInvisible() {
		animation.Stop();
	}
	
	void OnBecameVisible() {
		animation.Play();
	}
}
