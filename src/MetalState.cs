/*
 * Metal state with mass 6. Entering water multiplies drag by twice WATER_SLOW_DOWN, and leaving
 * water divides it back.
 */
using UnityEngine;

public class MetalState : State {
	public static string[] animationList = {"metal-blink", "metal-wink", "metal-blink-twice"};

	public MetalState() {
		mMass = 6f;
		mNameState = Const.STATE_METAL_NAME;
		mNameMaterial = "metal";
		mAnimationList = animationList;
	}

	public override void WaterIn() {
		rigidbody.drag *= Const.WATER_SLOW_DOWN * 2;
	}

	public override void WaterOut() {
		rigidbody.drag /= Const.WATER_SLOW_DOWN * 2;
	}

	public override void Exit() {
		base.Exit();		
	}

}
