/*
 * Bonus whose pickup switches the player to FireState, named fire.
 */
using UnityEngine;

public class FireBonus : Bonus {
	public FireBonus() {
		mNameClass = "FireState";
		mNameBonus = "fire";
	}
}
