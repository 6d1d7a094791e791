/*
 * Tweens the tk2dSprite's scale vector with LeanTween.value, whose OnUpdateScale callback writes
 * each value. The three-argument Scale ends by cancelling all tweens on the object. The params
 * form passes the caller's options through and returns the tween id.
 */
using UnityEngine;

	public class ScaleModifier : MonoBehaviour
	{
		private tk2dSprite mSprite;

		void Awake()
		{
			mSprite = GetComponent<tk2dSprite>();
		}

		public void Scale(Vector3 f, Vector3 t, float time)
		{
			LeanTween.value(gameObject, "OnUpdateScale", f, t, time,
						new object[]{"ease", LeanTweenType.linear,
						"onComplete", "OnComplete_ValueTo"});
		}

		public int Scale(Vector3 f, Vector3 t, float time, params object[] args)
		{
			return LeanTween.value(gameObject, "OnUpdateScale", f, t, time, args);
		}

		private void OnComplete_ValueTo()
		{
			// Cancelling by object removes every LeanTween on this object, not only the scale
			// tween.
			LeanTween.cancel(gameObject);
		}

		private void OnUpdateScale(Vector3 newScale)
		{
			mSprite.scale = newScale;
		}
	}
