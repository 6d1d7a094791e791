/*
 * Runs one rise of a bubble. ScaleUp activates it and grows the "animation" child from zero to a
 * random scale over 0.5 s. LeanTween completion callbacks then chain MoveUp, OnCompleteMove and
 * OnComplete_MoveBubble, and each of the two moves lifts the bubble by mDistance. OnCompleteMove
 * also starts the "bubble-break" sound and clip. When that clip ends, OnCompleteAnimation hides
 * the bubble and resets its frame and sprite scale, so ScaleUp can start it again. mDistance stays
 * 0 until SetDistance is called.
 */
using UnityEngine;

	public class Bubble : MonoBehaviour 
	{
		private float mDistance;
		private float mScale;
		private float mSpeed;

		private SwingingModifier mSwingingModifier;
		private Transform mTransformThis;
        private tk2dSpriteAnimator mAnimation;

		private ScaleModifier scaleModifier;
		private tk2dSprite animationSprite;

		private Collider parentCollider;

		void Awake()
		{	
			mScale = Random.Range(0.3f, 0.9f);
			// Bigger bubbles rise faster. For example, scale 0.5 and a factor of 0.6 give (0.5 +
			// 1) × 0.6 = 0.9, and speeds run from 0.52 to 1.52.
			mSpeed = (mScale + 1) * Random.Range(0.4f, 0.8f);
			
			mTransformThis = transform;
			// The component is added at runtime, so the child swings sideways at 0.2 units per
			// second from its first frame.
			mSwingingModifier = transform.FindChild("animation").gameObject.AddComponent<SwingingModifier>();
			mSwingingModifier.SetDirection(Vector3.right);
			mSwingingModifier.SetSpeed(0.2f);

			Transform animationTransform = transform.FindChild("animation");
            mAnimation = animationTransform.GetComponent<tk2dSpriteAnimator>();
            // The delegate is assigned rather than added, so it replaces any earlier completion
            // handler on this animator.
            mAnimation.AnimationCompleted = OnCompleteAnimation;

			animationSprite = animationTransform.GetComponent<tk2dSprite>();
			// The bubble starts hidden until ScaleUp activates it. The remaining lines of Awake
			// still run after this call.
			Deactivate();


			scaleModifier = animationTransform.GetComponent<ScaleModifier>();
		}

		void Start()
		{	
			parentCollider = transform.parent.collider;
		}

		public void ScaleUp()
		{
			Activate();
		    // The option array goes through ScaleModifier to LeanTween.value, and its onComplete
		    // names MoveUp on this object, so the end of the scale tween starts the rise.
		    scaleModifier.Scale(Vector3.zero, new Vector3(mScale, mScale, mScale), 0.5f, new object[]{"ease", LeanTweenType.linear, "onComplete", "MoveUp", "onCompleteTarget", gameObject});
		}

		private void MoveUp()
		{
			LeanTween.cancel(gameObject);

            // The duration comes from the parent collider's height, not from mDistance. For
            // example, height 6 at speed 1.2 gives 5 s for whatever distance is set.
            float time = parentCollider.bounds.size.y / mSpeed;

			LeanTween.move(gameObject, new Vector3(mTransformThis.position.x, mTransformThis.position.y + mDistance, mTransformThis.position.z), time,
						new object[]{"ease", LeanTweenType.linear,
						"onComplete", "OnCompleteMove",
						"onCompleteTarget", gameObject});
		}

		private void OnCompleteMove()
		{
			LeanTween.cancel(gameObject);

            float time = parentCollider.bounds.size.y / mSpeed;

			// The second leg starts from wherever the first leg ended and climbs another mDistance
			// while the break sound and clip play.
			LeanTween.move(gameObject, new Vector3(mTransformThis.position.x, mTransformThis.position.y + mDistance, mTransformThis.position.z), time,
						new object[]{"ease", LeanTweenType.linear,
						"onComplete", "OnComplete_MoveBubble",
						"onCompleteTarget", gameObject});

			// The sound plays at the bubble's current position and is audible up to 10 units away.
			AM.Instance.Play("bubble-break", new Property(new object[]{"position", mTransformThis.position, "maxDistance", 10f}));

            mAnimation.Play("bubble-break");
		}

		private void OnComplete_MoveBubble()
		{
			LeanTween.cancel(gameObject);
		}

		private void OnCompleteAnimation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId)
		{
			LeanTween.cancel(gameObject);
			Deactivate();

            // Rewinding the clip and zeroing the scale leave the bubble ready to start from
            // nothing on the next ScaleUp.
            mAnimation.SetFrame(0);
			animationSprite.scale = new Vector3(0, 0, 0);
		}

		public void SetDistance(float distance)
		{
			mDistance = distance;	
		}

		public void Deactivate()
		{
			// Each child is switched off as well as the root, using the legacy active property.
			foreach(Transform t in transform)
				t.gameObject.active = false;

			gameObject.active = false;
		}

		public void Activate()
		{
			foreach(Transform t in transform)
				t.gameObject.active = true;

			gameObject.active = true;
		}
	}
