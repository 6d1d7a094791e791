/*
 * Shows this object only while its "splash" animation plays: Start hides it and hooks the
 * completion callback, Play shows it with the matching sound, and completion of that clip hides
 * it.
 */
using UnityEngine;

public class Splash : MonoBehaviour {
	
	private tk2dSpriteAnimator mSplash;
	
	// Use this for initialization
	void Start (){
		mSplash = GetComponent<tk2dSpriteAnimator>();
		mSplash.AnimationCompleted = OnCompleteAnimation;
		gameObject.active = false;
	}
	
	private void OnCompleteAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId){
		if(clipId.name.Equals("splash")){
			gameObject.active = false;
		}
	}
	
	public void Play(){
		mSplash.Play("splash");
		AM.Instance.Play("splash");
		gameObject.active = true;
	}
}
