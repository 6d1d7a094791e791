/*
 * Rotate tweens a value from 0 to -360 × side over time seconds, and updateRotation writes each
 * value into the Z Euler angle. Stop cancels by the stored id, so it only affects the latest
 * Rotate.
 */
using UnityEngine;

	public class Rotateable : MonoBehaviour
	{
		private int id;
		private Transform cachedTransform;

		void Awake()
		{
			cachedTransform = transform;
		}

		private void updateRotation(float val)
		{
			var euler = cachedTransform.eulerAngles;
			cachedTransform.eulerAngles = new Vector3 (euler.x,euler.y, val);
		}

		public void Rotate(float time, float side)
		{			
			// For example, side 1 turns from 0 to -360 degrees, and side -1 turns from 0 to 360
			// degrees.
			id = LeanTween.value(
				gameObject
				, "updateRotation"
				, 0f
				, (-360) * side
				, time
				, new object[]{"ease", LeanTweenType.linear, "repeat", 0}
				);
		}

		public void Stop()
		{
			LeanTween.cancel(gameObject, id);
		}
	}
