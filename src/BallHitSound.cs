/*
 * Times how long the ball spends without contact. When it lands after more than minAirTime, and
 * only after launch, it plays "hit-<state name>".
 */
using UnityEngine;

public class BallHitSound : MonoBehaviour {
	
	public float minAirTime = 0.3f;
	
	private float mTimerInAir = 0;
	
	private bool mDraggable = true;
	private bool mInAir = false;
	
	private Ball ball;
	
	void Start()
	{
		ball = GetComponent<Ball>();
	}
	
	public void SetDraggable(bool val)
	{
		mDraggable = val;
	}
	
	public bool IsDraggable()
	{
		return mDraggable;
	}
	
	void OnCollisionEnter(Collision other)
	{
		mInAir = false;
		
		// With minAirTime 0.3, a 0.5 s flight plays the sound, while a 0.2 s bounce stays silent.
		if(mTimerInAir > minAirTime && ball.dragEnd) {
			AM.Instance.Play("hit-" + GetComponent<State>().GetNameState());
		}
			
		mTimerInAir = 0;
	}
	
	void OnCollisionExit(Collision other)
	{
		mInAir = true;
	}
	
	void Update()
	{
		if(mInAir)
			mTimerInAir += Time.deltaTime;
	}

}
