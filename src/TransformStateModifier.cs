/*
 * Plays a transformation animation on a child built in Start from the "prefab/_ball/transform"
 * resource, which stays hidden until BeginTransformation. BeginTransformation stores the state
 * names, shows the child and hooks two animator callbacks. An animation event switches the
 * ManagerState to newState and sets direction to -1. Clip completion calls Release, which unhooks
 * both callbacks, rewinds to frame 0 and hides the child. A call made while the child is still
 * visible releases the running transformation first.
 */
using UnityEngine;

	public class TransformStateModifier : MonoBehaviour 
	{
		public string currentState;
		public string newState;

		/// <summary>
		/// Start overwrites this public field with the animator of the created child.
		/// </summary>
		public tk2dSpriteAnimator mTransformAnimator;
	
		private GameObject mTransformGO;
		private Transform mTransformThis;
		private ManagerState mManagerState;

		public int direction;

		void Start()
		{
			mManagerState = GetComponent<ManagerState>();
			mTransformThis = transform;

			mTransformGO = Instantiate(Resources.Load("prefab/_ball/transform"), mTransformThis.position, mTransformThis.rotation) as GameObject;
			mTransformGO.transform.parent = mTransformThis;
			// The child keeps its x and y but gets a fixed world z of -0.0005, whatever the
			// parent's depth.
			mTransformGO.transform.position = new Vector3(mTransformGO.transform.position.x, mTransformGO.transform.position.y, -0.0005f);
			mTransformAnimator = mTransformGO.GetComponent<tk2dSpriteAnimator>();
			mTransformAnimator.renderer.enabled = false;
			// direction stays 1 until an animation event fires during a transformation.
			direction = 1;
		}

		private void EventDelegate(tk2dSpriteAnimator animator, tk2dSpriteAnimationClip clip, int frameNum)
		{
			mManagerState.ChangeState(newState);
			// Every animation event in the clip calls ChangeState again with the same newState.
			direction = -1;
		}

		public void Release()
		{
			mTransformAnimator.AnimationEventTriggered = null;
			mTransformAnimator.AnimationCompleted = null;

			mTransformAnimator.Stop();
			mTransformAnimator.SetFrame(0);

			// This is the same renderer that BeginTransformation enables, and its enabled flag
			// marks a transformation as running.
			mTransformGO.renderer.enabled = false;	
		}

		private void CompleteAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
		{
			Release();
		}

		public void BeginTransformation(string currentStateOut, string newStateOut)
		{
			if(mTransformGO.renderer.enabled)
				Release();
			
			currentState = currentStateOut;
			newState = newStateOut;
			mTransformAnimator.renderer.enabled = true;
			mTransformAnimator.AnimationEventTriggered = EventDelegate;
			mTransformAnimator.AnimationCompleted = CompleteAnimation;
			mTransformAnimator.Play();
		}
	}
