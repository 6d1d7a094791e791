/*
 * When a fire-state player touches it, turns the parent's collider into a trigger, sets the
 * GateBush burning, and disables itself.
 */
using UnityEngine;

public class GateBushTrigger : MonoBehaviour {
	
	public GameObject parent;
	
	private void OnTriggerStay(Collider other) {
		if (!other.name.Equals(Const.PLAYER_NAME)) { return; }
		
		var state = other.GetComponent<State>();
		if (state.IsFire()) {
			parent.collider.isTrigger = true;
			parent.GetComponent<GateBush>().Inflame();
			collider.enabled = false;
		}
	}
}
