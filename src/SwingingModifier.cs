/*
 * Moves the object back and forth along mDirection in world space at mSpeed units per second. It
 * reverses once the object is more than mDistance from the last turning point. Start records the
 * first turning point, so SetDirection and SetSpeed take effect when called before the first
 * Update.
 */
using UnityEngine;

	public class SwingingModifier : MonoBehaviour
	{
		private Transform mTransformThis;
		private Vector3 mDirection = Vector3.up;
		private float mDistance = 0.5f;
		private float mSpeed    = 0.5f;
		private Vector3 mStartPosition = Vector3.zero;

		public void SetDirection(Vector3 direction)
		{
			mDirection = direction;
		}

		public void SetSpeed(float speed)
		{	
			mSpeed = speed;
		}

		void Start()
		{
			mTransformThis = transform;
			mStartPosition = mTransformThis.localPosition;
		}

        public void ResetPosition()
        {
            mTransformThis.position = Vector3.zero;
        }

		void OnDestroy()
		{	

		}

		private float GetSpeed()
		{
			Rigidbody rigidbody = mTransformThis.parent.gameObject.rigidbody;
			if(rigidbody != null)
				return rigidbody.velocity.magnitude;

			return mSpeed;
		}

		void Update()
		{
			mTransformThis.Translate(mDirection * Time.deltaTime * mSpeed, Space.World);

			// Distance is measured between local positions, although the step above is applied in
			// world space. With the defaults of 0.5 speed and 0.5 distance, the direction flips
			// about once a second.
			float distance = Vector3.Distance(mStartPosition, mTransformThis.localPosition);

			if(distance > mDistance)
			{
				// The turning point becomes the new start, so each leg is measured from where the
				// last one ended.
				mStartPosition = mTransformThis.localPosition;
				mDirection *= -1.0f;
			}
		}
	}
