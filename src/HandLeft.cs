/*
 * Bobs the object between its start local position and 0.3 units higher, using a 0.6 s sine-eased
 * ping-pong tween started in Start.
 */
using UnityEngine;

public class HandLeft : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Vector3 v = new Vector3(transform.localPosition.x, transform.localPosition.y + 0.3f, transform.localPosition.z);
		LeanTween.moveLocal(gameObject, v, 0.6f, "ease", LeanTweenType.easeInOutSine, "repeat", 0, "loopType", LeanTweenType.pingPong);
	}
}
