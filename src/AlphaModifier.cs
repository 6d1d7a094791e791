/*
 * Fades the tk2dSprite found in Awake by running coroutines that lerp between opaque and
 * transparent white, one step per frame. FadeOut starts _FadeOut itself, while _FadeIn must be
 * started by the caller.
 */
using UnityEngine;
using System.Collections;

	public class AlphaModifier : MonoBehaviour
	{
		private tk2dSprite sprite;
		private float time;
		private bool fadeOut;
		private bool fadeIn;

		void Awake()
		{
			sprite = GetComponent<tk2dSprite>();
		}

		public IEnumerator _FadeIn(float time)
		{            
			var originalTime = time;            

			while(time >= 0)
			{
				time -= Time.deltaTime;
				// The ratio falls from 1 toward 0 as time runs down, so the colour moves from the
				// second argument to the first. Lerp clamps the final negative ratio to 0.
				sprite.color = Color.Lerp(new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), time / originalTime);
				yield return 0;
			}
		}

		public void FadeOut(float time)
		{
			StartCoroutine(_FadeOut(time));
		}

		void OnEnable()
		{
		}		

		public IEnumerator _FadeOut(float time)
		{
			float originalTime = time;            

			while(time >= 0)
			{
				time -= Time.deltaTime;
				sprite.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), time / originalTime);
				yield return 0;
			}
		}
	}
