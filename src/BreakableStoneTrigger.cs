/*
 * Forwards a player's stay and exit on this child trigger to the parent by SendMessage; other
 * colliders are ignored, and a parent with no receiver raises no error.
 */
using UnityEngine;

public class BreakableStoneTrigger : MonoBehaviour {
	
	private void OnTriggerStay(Collider collider) {
		if (!collider.name.Equals(Const.PLAYER_NAME)) { return; }
		
		transform.parent.SendMessage("OnTriggerStay", collider, SendMessageOptions.DontRequireReceiver);
	}

	private void OnTriggerExit(Collider other) {
		if (!other.name.Equals(Const.PLAYER_NAME)) { return; }
		
		transform.parent.SendMessage("OnTriggerExit", other, SendMessageOptions.DontRequireReceiver);
	}
}
