/*
 * The bubble state has mass 1. It turns off gravity while it is active and pushes up by 5 on every
 * physics step. Entering a web stops the push, and a thorn restores the ball.
 */
using UnityEngine;

public class BubbleState : State 
{
	public BubbleState()
	{
		mMass 				= 1;
		mNameState			= "bubble";
		mNameMaterial		= "bubble";
		// Assigns the shared static array, not a copy.
		mAnimationList 		= animationList;
	}
		
	public static string[] animationList = new string[]{ "bubble-blink", "bubble-motion", "bubble-blink-twice" };	
	
	Vector3 mForce = new Vector3(0,5f,0);
	
	
	public override void ThornIn()
	{		
		this.Restore();
	}
	
	public override void Enter ()
	{
		base.Enter ();
		this.rigidbody.useGravity = false;
	}
	
	public override void WebIn()
	{
		// Cleared before the base call, so the upward push stays off from then on.
		mForce = Vector3.zero;
		base.WebIn();
	}
	
	// OVERRIDE: Exit 
	public override void Exit() 
	{
		base.Exit();
		// Gravity comes back only when this state exits.
		this.rigidbody.useGravity = true;
	}
	
	void FixedUpdate()
	{
		base.FixedUpdate();
		this.rigidbody.AddForce(mForce);
	}
}
