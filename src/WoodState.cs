/*
 * Wood state with mass 2. Each water entry or stay call sets low fixed drag and angular drag and a
 * mass of 1.
 */
using UnityEngine;

public class WoodState : State {
	public static string[] animationList = {"wood-blink", "wood-wonder", "wood-blink-twice", "wood-wonder-blink"};

	public WoodState() {
		mMass = 2f;
		mNameState = Const.STATE_WOOD_NAME;
		mNameMaterial = "wood";
		mAnimationList = animationList;
	}

	public override void WaterIn() {
		rigidbody.drag = 0.05f;
		rigidbody.angularDrag = 0.3f;
		rigidbody.mass = 1;
	}

	public override void WaterStay() {
		WaterIn();
	}
}
