using UnityEngine;

	public class RandomFrameAnimation : MonoBehaviour 
	{
		void Start()
		{
			tk2dAnimatedSprite animation = GetComponent<tk2dAnimatedSprite>();
			// Integer Random.Range excludes its max, so this picks a number from 0 to clip count
			// minus 2.
			animation.PlayFromFrame(Random.Range(0, animation.Library.clips.Length - 1));
		}
	}
