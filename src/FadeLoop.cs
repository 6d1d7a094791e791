/*
 * Loops a sprite's alpha between min and max through Fader. After delay seconds it fades out first
 * if the sprite is visible, or fades in first if it is fully transparent. Each completion then
 * starts the opposite fade.
 */
using UnityEngine;

	public class FadeLoop : MonoBehaviour
	{
		private Fader mFader;
		private tk2dSprite mSprite;

		public float min = 0.3f;
		public float max =1;
		public float time = 1;
		public float delay =1 ;

		void Start()
		{
			mFader = GetComponent<Fader>();
			mSprite = GetComponent<tk2dSprite>();

			// Only an alpha of exactly 0 starts with a fade in.
			if(mSprite.color.a > 0)
				Invoke("FadeOut", delay);
			else
				Invoke("FadeIn", delay);
		}

		private void FadeOut()
		{
			mFader.FadeOut(iTween.Hash("from", max, "to", min,"time", time, "oncomplete", "FadeOut_Complete", "oncompletetarget", gameObject));
		}

		private void FadeOut_Complete()
		{ 
			FadeIn(); 
		}

		private void FadeIn()
		{
			mFader.FadeIn(iTween.Hash("from", min, "to", max,"time", time, "oncomplete", "FadeIn_Complete", "oncompletetarget", gameObject));
		}

		private void FadeIn_Complete()
		{
			FadeOut(); 
		}
	}
