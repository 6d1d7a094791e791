/*
 * Sets a random Z rotation between 0 and 359 degrees once at start.
 */
using UnityEngine;

	public class RandomRotate : MonoBehaviour {

		void Start () {
			float angle = Random.Range(0f, 359f);
			transform.localEulerAngles = new Vector3(0.0f, 0.0f, angle);
		}
	}
