/*
 * Plays the ball's random idle animations. ManagerState passes in the list for the current state,
 * and the first Play follows 2 s later. Play picks a random entry and plays both its sound and its
 * sprite animation. When an animation completes, the callback goes back to "<state>-idle" and
 * schedules the next Play 1.5–3.5 s later.
 */
using UnityEngine;

public class BallAnimation : MonoBehaviour 
{		
	protected tk2dSpriteAnimator mBallAnimator;
	private string[] mAnimationList;
	private string mNameState;
	
	private State mState;
	
	void Awake() 
	{
		mBallAnimator = GetComponent<tk2dSpriteAnimator>();
		mState = transform.parent.GetComponent<State>();
		mBallAnimator.AnimationCompleted = CompletePlayAnimation;		
	}
	
	public void InitializeAnimationList(string[] animationList) 
	{
		mAnimationList = animationList;
		// The state name is the text before the first "-", for example "bubble-blink" gives
		// "bubble". The first entry must contain a "-".
		mNameState = mAnimationList[0].Substring(0,mAnimationList[0].IndexOf("-"));
		
		// The IsInvoking check stops repeated state changes from stacking timers.
		if(!IsInvoking("Play"))
			Invoke("Play",2);
	}
		
	protected void CompletePlayAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip) 
	{
		if(!clip.name.Contains("idle")) {
			mBallAnimator.Play(mNameState + "-idle");
		}
		if(!IsInvoking("Play"))
			Invoke("Play", UnityEngine.Random.Range(1.5f,3.5f));
			
	}
	
	private void Play()
	{	
		if(mAnimationList.Length == 0)
			return;
		string animation = mAnimationList[UnityEngine.Random.Range(0, mAnimationList.Length)];
		AM.Instance.Play(animation);
		mBallAnimator.Play(animation);
	}
}
