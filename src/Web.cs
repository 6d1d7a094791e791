/*
 * Calls WebIn on a player's State on each physics step the player stays inside. A player in the
 * fire state also burns the web: the web wakes the player's rigidbody, plays its clip, disables
 * its collider and hides when the clip ends.
 */
using UnityEngine;

public class Web : MonoBehaviour {
	
	private tk2dSpriteAnimator animator;
	
	private void Awake() {
		animator = GetComponent<tk2dSpriteAnimator>();
	}
	
	private void OnTriggerStay(Collider other) {
		if (!other.name.Equals(Const.PLAYER_NAME)) { return; }
		
		var state = other.GetComponent<State>();
		state.WebIn();
		
		if (state.IsFire()) {
			other.rigidbody.WakeUp();
			Burn();
			collider.enabled = false;
		}
	}
	
	private void Burn() {
		animator.AnimationCompleted = Animation_OnComplete;
		animator.Play("web");
		AM.Instance.Play("web-inflame");
	}
	
	private void Animation_OnComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId) {
		gameObject.active = false;
	}
}
