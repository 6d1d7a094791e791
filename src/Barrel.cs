/*
 * Bang removes the barrel's rigidbody and collider and plays its sprite animation. The
 * animation-complete callback it registers does nothing.
 */
using UnityEngine;

public class Barrel : MonoBehaviour
{
	private tk2dAnimatedSprite mBarrel;

	void Start ()
	{
		mBarrel = GetComponent<tk2dAnimatedSprite>();
		mBarrel.animationCompleteDelegate = OnCompleteAnimation;
	}

	public void Bang()
	{
		Destroy(rigidbody);
		Destroy(collider);
		mBarrel.Play();
	}

	void OnCompleteAnimation (tk2dAnimatedSprite sprite, int clipId)
	{
		
	}
}
