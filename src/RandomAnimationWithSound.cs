/*
 * Play plays soundId only when insideCameraView is set and the object is inside the camera view,
 * then hands over to the base Play.
 */
using UnityEngine;

	public class RandomAnimationWithSound : RandomAnimation 
	{
		public bool insideCameraView= false;
        public string soundId;

		private void Play()
		{
			if(insideCameraView && Utils.IsInsideCameraView(transform.position))
				AM.Instance.Play(soundId);

			base.Play();
		}
	}
