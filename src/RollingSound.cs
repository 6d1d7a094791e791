/*
 * Loops the "rolling" sound while the ball is in contact and moving fast. The volume follows the
 * speed, and the sound stops after the ball has been off contact longer than limit or after it
 * slows down. The thresholds are compared against the squared speed.
 */
using UnityEngine;

public class RollingSound : MonoBehaviour 
{	
	private float mTimer = 0;
	private bool mOnGround = false;
	private bool mExit;
	private bool mPlay = false;
		
	public float minVelocity = 150f;
	public float maxVelocity = 410f;
	public float limit = 0.15f;
	
	void OnCollisionEnter(Collision other)
	{
		mExit = false;
		mTimer = 0f;
	}
	
	void OnCollisionStay(Collision other)
	{
		mOnGround = true;
		if(!mPlay) {

			if(rigidbody.velocity.sqrMagnitude > minVelocity) {
				mPlay = true;
				AM.Instance.Play("rolling", new Property("loop", "true", "volume", getVolume()));			
			}
		}
	}
	
	/// <summary>
	/// For example, a squared speed of 280 gives (280 - 150) * 100 / 260 = 50, so 0.5. Values below
	/// the minimum become 0, and values above the maximum are not capped at 1.
	/// </summary>
	private float getVolume()
	{
		float diff = maxVelocity - minVelocity;
		float velocity = rigidbody.velocity.sqrMagnitude;
		
		float a = velocity - minVelocity;
		float p = 100 * a / diff;
		p = p < 0 ? 0 : p;
		
		return p/100;
	}
	
	void OnCollisionExit(Collision other)
	{
		mExit = true;
	}
	
	void Update()
	{
		// The timer runs only after a contact has ended, and OnCollisionEnter resets it, so brief
		// bounces keep the sound going.
		if(mOnGround && mExit) {
			mTimer += Time.deltaTime;
		}
		
		if(mTimer > limit) {
			mOnGround = false;
			mTimer = 0f;
			AM.Instance.Stop("rolling");
			mPlay = false;
		}
		
		// Stops once the squared speed falls below the minimum, even while the ball is still
		// touching.
		if(rigidbody.velocity.sqrMagnitude < minVelocity && mPlay) {
			mPlay = false;
			AM.Instance.Stop("rolling");
		}
		
		if(mPlay) {
			AM.Instance.Volume("rolling", getVolume());
		}
	}

}
