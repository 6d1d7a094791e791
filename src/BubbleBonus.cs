/*
 * Bonus whose pickup switches the player to BubbleState, named bubble.
 */
using UnityEngine;

public class BubbleBonus : Bonus
{
    public BubbleBonus()
    {
        mNameClass = "BubbleState";
        mNameBonus = "bubble";
    }

	private void Awake() {
		base.Awake();
	}
}
