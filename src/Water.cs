/*
 * Forwards the player's entry, stay and exit to the player's State component, whether the contact
 * arrives as a trigger or a collision; objects with other names are ignored.
 */
using UnityEngine;

public class Water : MonoBehaviour {
	private void OnTriggerEnter(Collider other){
		WaterIn(other.gameObject);
	}
	private void OnTriggerExit(Collider other){
		WaterOut(other.gameObject);
	}
	
	private void OnTriggerStay(Collider other){
		if(other.gameObject.name.Equals(Const.PLAYER_NAME)){
			// Only triggers report stay; collisions pass on just entry and exit.
			other.gameObject.GetComponent<State>().WaterStay();
		}
		
	}
	
	private void OnCollisionEnter(Collision other){
		WaterIn(other.gameObject);
	}
	private void OnCollisionExit(Collision other){
		WaterOut(other.gameObject);
	}
	
	private void WaterIn(GameObject go){
		if(go.name.Equals(Const.PLAYER_NAME)){
			go.GetComponent<State>().WaterIn();
		}
	}
	
	private void WaterOut(GameObject go){
		if(go.name.Equals(Const.PLAYER_NAME)){
			go.GetComponent<State>().WaterOut();
		}
	}
}
