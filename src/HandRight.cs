/*
 * Moves the object between its start local position and a fixed local point, using a 0.6 s
 * sine-eased ping-pong tween.
 */
using UnityEngine;

public class HandRight : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Vector3 v = new Vector3(12.03644f, 2.985205f, -0.5f);
		LeanTween.moveLocal(gameObject, v, 0.6f, "ease", LeanTweenType.easeInOutSine, "repeat", 0, "loopType", LeanTweenType.pingPong);
	}
}
