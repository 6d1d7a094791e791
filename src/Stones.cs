/*
 * TriggerOn drops each child by making its rigidbody dynamic and subject to gravity.
 */
using UnityEngine;

public class Stones : MonoBehaviour {
	
	void TriggerOn() {
		foreach(Transform child in transform) {
			child.rigidbody.isKinematic = false;
			child.rigidbody.useGravity = true;
		}
	}
}
