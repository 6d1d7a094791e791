/*
 * Bobs the object up or down in local Y forever. It picks a random side and distance, then
 * ping-pongs with sine easing, using speed as the duration in seconds.
 */
using UnityEngine;

	public class MoveModifier : MonoBehaviour 
	{
		public float rangeDistanceMin = 0.5f;
		public float rangeDistanceMax = 2.0f;	
		public float speed = 11;

		void Start()
		{		
			int side = Random.Range(0, 2) == 1  ? -1 : 1;
			LeanTween.moveLocalY(gameObject, transform.localPosition.y + Random.Range(rangeDistanceMin, rangeDistanceMax) * side, speed,
					 new object[]{"ease", LeanTweenType.easeInOutSine,
						"loopType", LeanTweenType.pingPong});
		}
	}
