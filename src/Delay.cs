using UnityEngine;

public class Delay : CustomAction {

	// Use this for initialization
	void Start () {
		// "delay" must be stored as a float, because a boxed int fails the cast. A missing key
		// reads as 0.
		float delay = property.Get<float>("delay");
		Invoke("Complete", delay);
	}
}
