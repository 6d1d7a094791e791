/*
 * Bonus whose pickup switches the player to GumState, named gum.
 */
using UnityEngine;

public class GumBonus : Bonus
{
    public GumBonus()
    {
        mNameClass = "GumState";
        mNameBonus = "gum";
    }

	private void Awake() {
		base.Awake();
	}
}
