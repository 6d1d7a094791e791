/*
 * Pauses the tk2d sprite animator while the object's renderer is off-screen and resumes it when
 * the renderer becomes visible again.
 */
using UnityEngine;

public class Animator : MonoBehaviour {

	protected tk2dSpriteAnimator mAnimator;

	// Use this for initialization
	protected void Start () {
		mAnimator = GetComponent<tk2dSpriteAnimator>();
	}

	void OnBecameInvisible() {
		if (mAnimator.enabled) {
			mAnimator.enabled = false;
		}
	}

	void OnBecameVisible() {
		if (!mAnimator.enabled) {
			mAnimator.enabled = true;
		}
	}

}
