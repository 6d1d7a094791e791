/*
 * The default state has mass 4. In water it switches to the water drag values from Const, and
 * WaterOut puts the default values back.
 */
using UnityEngine;

public class DefaultState : State 
{
	public DefaultState()
	{
		mMass 				= 4;
		mNameState			= Const.STATE_DEFAULT_NAME;
		mNameMaterial		= "default";
		
		mAnimationList = new string[]{ "default-blink", "default-speak", "default-blink-twice" };
	}
	
	public override void WaterStay() {
		this.rigidbody.drag = Const.BALL_DRAG_WATER; 
		this.rigidbody.angularDrag = Const.BALL_ANGULAR_DRAG_WATER;
	}
	
	public override void WaterOut() {
		this.rigidbody.drag = Const.BALL_DRAG_DEFAULT; 
		this.rigidbody.angularDrag = Const.BALL_ANGULAR_DRAG_DEFAULT;
	}
}
