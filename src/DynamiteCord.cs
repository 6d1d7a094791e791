/*
 * Hides itself when the wick fire reaches it; a segment marked detonate also hides the fire and
 * detonates the Dynamite two parents up.
 */
using UnityEngine;

public class DynamiteCord : MonoBehaviour {
	
	public bool detonate;
	
	private Dynamite dynamite;
	
	void Start() {
		dynamite = transform.parent.parent.GetComponent<Dynamite>();
	}
	
	private void OnTriggerEnter (Collider other) {
		if (other.name.Equals("dynamite-fire")) {
			 if (detonate) {
				dynamite.Detonate();	
				other.gameObject.active = false;
			}
			
			gameObject.active = false;
		}
	}
}
