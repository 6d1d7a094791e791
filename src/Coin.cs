/*
 * Plays the coin clip again and again, each after a random 1.5 to 3.5 second delay.
 */
using UnityEngine;

public class Coin : Animator
{

	void Start()
	{
		mAnimator = GetComponent<tk2dSpriteAnimator>();
		Invoke("Play", UnityEngine.Random.Range(1.5f, 3.5f));
	}

	void Play()
	{
		mAnimator.Play("coin");
		Invoke("Play", UnityEngine.Random.Range(1.5f, 3.5f));
	}
}
