/*
 * Relays a fire-state player's stay to the parent's OnTriggerStay, then disables its own collider
 * so the relay happens once.
 */
using UnityEngine;

public class DynamiteTrigger : MonoBehaviour {
		
	private void OnTriggerStay(Collider other) {
		if (other.name.Equals(Const.PLAYER_NAME)) {
			var state = other.GetComponent<State>();
			
			if (state.IsFire()) {
				transform.parent.SendMessage("OnTriggerStay", other, SendMessageOptions.DontRequireReceiver);
				collider.enabled = false;
			}
		}
	}
}
