/*
 * Manages the ball's current State component, which it names by class-name string. Awake installs
 * the default state. ChangeState exits and destroys the old component and adds the new one by
 * name. It then applies the new state's physics material and idle animation, passes its animation
 * list to BallAnimation, calls Enter and reactivates. StartChangeState plays the transformation
 * sound, hands off to TransformStateModifier and deactivates.
 */
using UnityEngine;

public class ManagerState : MonoBehaviour {
	
	private string mCurrentState;
	private string mLastState;
	
	private bool mActive = false;
	
	private tk2dSpriteAnimator mBallAnimator;
	private BallAnimation mBallAnimation;
	
	private TransformStateModifier mTransformStateModifier;
		
	public void Activate()
	{
		mActive = true;
	}
	
	public void DeActivate()
	{
		mActive = false;
	}
	
	public bool IsActive()
	{
		return mActive;
	}
	
	void Awake()
	{
		mTransformStateModifier = GetComponent<TransformStateModifier>();
		
		mLastState = string.Empty;
		mCurrentState = Const.STATE_DEFAULT_CLASS; 		
		
		Transform animation = transform.FindChild("animation");
		mBallAnimator = animation.GetComponent<tk2dSpriteAnimator>();
		mBallAnimation = animation.GetComponent<BallAnimation>();
		
		// If a component of that class is already attached, it is exited and replaced here.
		ChangeState(mCurrentState);
	}
	
	void OnDragEnd() 
	{
		Activate();
	}
	
	public void ChangeState(string newState)
	{
		State currentState = (State)GetComponent(mCurrentState);
		
		if(currentState != null) {
			currentState.Exit();
			// Unity destroys the component at the end of the frame, so the old and new states both
			// exist until then.
			Destroy(currentState);
		}
		
		State newStateObject = (State)gameObject.AddComponent(newState);
		
		this.collider.material = newStateObject.GetMaterial();
		
		mBallAnimator.Play(newStateObject.GetNameState() + "-idle");
		
		if(mBallAnimation != null)
			mBallAnimation.InitializeAnimationList( newStateObject.GetAnimationList() );
			
		newStateObject.Enter();
		// Reactivates even after StartChangeState deactivated the manager.
		Activate();
		
		mLastState = mCurrentState;
		mCurrentState = newState;
	}
	
	public void StartChangeState(string newState)
	{
		AM.Instance.Play("transformation");
		mTransformStateModifier.BeginTransformation( mCurrentState, newState );
		
		DeActivate();
	}
	
	
}
