/*
 * Plays the clip "icon-" plus the object's name after a random 3 to 7 second wait. The completion
 * callback reschedules it, and Start calls that callback once to begin.
 */
using UnityEngine;

public class BonusAnimation : Animator
{
    void Start()
    {
        base.Start();
        mAnimator.AnimationCompleted = OnComplete_Animation;
        OnComplete_Animation(null, null);
    }

    void OnComplete_Animation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        Invoke("Play", UnityEngine.Random.Range(3f, 7f));
    }

    protected void Play()
    {
        mAnimator.Play("icon-" + gameObject.name);
    }   
}
