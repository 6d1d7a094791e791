/*
 * Gum state with mass 3. In water it uses water drag and angular drag, and on leaving water it
 * resets both to the default values.
 */
using UnityEngine;

public class GumState : State {
	public static string[] animationList = {"gum-chew", "gum-hum"};

	public GumState() {
		mMass = 3f;
		mNameState = "gum";
		mNameMaterial = "gum";
		mAnimationList = animationList;
	}

	public override void WaterStay() {
		rigidbody.drag = Const.BALL_DRAG_WATER;
		rigidbody.angularDrag = Const.BALL_ANGULAR_DRAG_WATER;
	}

	public override void WaterOut() {
		rigidbody.drag = Const.BALL_DRAG_DEFAULT;
		rigidbody.angularDrag = Const.BALL_ANGULAR_DRAG_DEFAULT;
	}

}
