/*
 * Raises the rigidbody's sleep thresholds at start, then logs its velocity every frame.
 */
using UnityEngine;

	public class RigidbodySleep : MonoBehaviour 
	{
		void Start () 
		{
			rigidbody.sleepVelocity = 0.3f;
			rigidbody.sleepAngularVelocity = 0.29f;			
		}

		void Update()
		{
		    Debug.Log(rigidbody.velocity);
		}
	}
