/*
 * Plays a random clip from animationNameList after a random pause of min to max seconds, and
 * schedules another pause after every clip completes.
 */
using UnityEngine;

	public class RandomAnimation : MonoBehaviour 
	{
		public string[] animationNameList = new string[0];
		public float min = 1;
		public float max = 2;

		private tk2dSpriteAnimator mAnimation;

		void Start()
		{
			if(animationNameList.Length == 0)
				Debug.LogError("animation list is empty");
			
			// Play is only invoked after the delay, so scheduling it before mAnimation is fetched
			// still works.
			OnComplete_Animation(null, null);
			mAnimation = GetComponent<tk2dSpriteAnimator>();
			mAnimation.AnimationCompleted = OnComplete_Animation;
		}

		private void OnComplete_Animation(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
		{
			// Invoke finds the method by the name "Play" after a delay of Random.Range(min, max)
			// seconds.
			Invoke("Play", Random.Range(min,max));
		}

		protected void Play()
		{
			// Integer Random.Range excludes Length, so every index from 0 to Length-1 can be picked.
			int index = Random.Range(0, animationNameList.Length);
			mAnimation.Play(animationNameList[index]);
		}
	}
