/*
 * Bonus whose pickup switches the player to WoodState, named wood.
 */
using UnityEngine;

public class WoodBonus : Bonus
{
    public WoodBonus()
    {
        mNameClass = "WoodState";
        mNameBonus = "wood";
    }

	private void Awake() {
		base.Awake();
	}
}
