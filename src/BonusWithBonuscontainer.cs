/*
 * Hands its child collider's Bonus to a bonus container zone when a drag ends over it. Trigger
 * enter and exit track the zone, the drag begin sets a flag, and finger up reparents to the zone,
 * drops the bonus and clears the flag.
 */
using UnityEngine;

public class BonusWithBonuscontainer : CollisionDetection {

	private Bonus mBonus;

	private void Awake() {
		mBonus = transform.FindChild("collider").GetComponent<Bonus>();
	}

	void OnFingerUp()
	{
		if(mZone != null && mDragOnce)
		{
			transform.parent = mZone.transform;
			mZone.GetComponent<BonusZone>().DropBonus(mBonus);
			mDragOnce = false;
		}
	}

	void OnTriggerEnter (Collider other) 
	{
		Debug.Log("OnTriggerEnter = " + other);
		if(other.name.Equals(Const.NAME_BONUS_CONTAINER))
		{
			mZone = other.gameObject;
		}
		

	}

	void OnDragBegin()
	{	
		if (mDragOnce) {
			return;
		}
		mDragOnce = true;
	}
	void OnTriggerExit (Collider other)
	{
		if (other.name.Equals(Const.NAME_BONUS_CONTAINER)) {
			mZone = null;
		}
	}
}
