/*
 * Bonus whose pickup switches the player to MetalState, named metal.
 */
using UnityEngine;

public class MetalBonus : Bonus {
	public MetalBonus() {
		mNameClass = "MetalState";
		mNameBonus = "metal";
	}

	private void Awake() {
		base.Awake();
	}
}
