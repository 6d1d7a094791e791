using UnityEngine;

	/// <summary>
	/// Starts an endless linear iTween rotation about Z in Awake, turning side full revolutions
	/// every time seconds. The tween is named so Stop can end it.
	/// </summary>
	public class RotateModifier : MonoBehaviour 
	{
		public float side = 1.0f;
		public float time = 13;

		void Awake()
		{			
			iTween.RotateBy(gameObject, iTween.Hash(
				"name", "RotateModifier",
			    "amount", new Vector3(0.0f, 0.0f, side), 
				"time", time,
			    "easeType", iTween.EaseType.linear, 
				"looptype", iTween.LoopType.loop
				));
		}

		public void Stop()
		{
			iTween.StopByName(gameObject, "RotateModifier");
		}
	}
