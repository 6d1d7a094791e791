/*
 * When the player leaves this trigger, restores the parent's buoyancy strengths to their starting
 * values.
 */
using UnityEngine;

public class WaterBoundingBox : MonoBehaviour {
	
	private void OnTriggerExit(Collider other){
		if(!other.name.Equals(Const.PLAYER_NAME))return;
		transform.parent.GetComponent<BuoyantForce>().Reset();
	}

}
