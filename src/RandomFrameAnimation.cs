using UnityEngine;

	public class RandomFrameAnimation : MonoBehaviour 
	{
		void Start()
		{
			tk2dAnimatedSprite animation = GetComponent<tk2dAnimatedSprite>();
			// Integer Random.Range excludes its max, so this picks any frame of the default clip.
			animation.PlayFromFrame(Random.Range(0, animation.Library.clips[animation.DefaultClipId].frames.Length));
		}
	}
