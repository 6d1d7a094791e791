/*
 * Pushes the rigidbody of the object named "ball" upward each physics step while the player is
 * inside this trigger, harder while it is falling.
 */
using UnityEngine;

public class BuoyantForce : MonoBehaviour {
	private float mStrength = 20f;
	private float mStrengthDown = 24f;
	private Vector3 mDirection = Vector3.up;
	private bool mInWater;
	
	private Rigidbody mBall;
	
	void Start(){
		GameObject go = GameObject.Find("ball");
		mBall = go!=null?go.rigidbody:null;
	}
	
	private void OnTriggerEnter(Collider other){
		if(!other.name.Equals(Const.PLAYER_NAME))return;
		// Each entry weakens both forces by 1.15; from 20, nine entries reach 9.65, and the check
		// then stops any further drop.
		if(mStrength >= 10.5f){
			mStrength -= 1.15f;
			mStrengthDown -= 1.15f;
		}	
	}
	
	public void Reset() {
		mStrength = 20f;
		mStrengthDown = 24f;
	}
	
	private void OnTriggerStay(Collider other){
		if(!other.name.Equals(Const.PLAYER_NAME)){
			return;
		}
		mInWater = true;
	}
	
	private void OnTriggerExit(Collider other){
		if(other.name.Equals(Const.PLAYER_NAME)){
			mInWater = false;
		}
	}
	
	void FixedUpdate(){
		if(mInWater){
			if(mBall.velocity.y < 0f){
				mBall.AddForce(mDirection*mStrengthDown);
			}else if(mBall.velocity.y >= 0f){
				mBall.AddForce(mDirection*mStrength);
			}
		}		
	}
}
