/*
 * Base for a draggable bonus pickup that sits on a child collider of the bonus sprite. The sprite
 * sits in a container, which sits in a bonus zone. The first drag out of the container takes one
 * from its count and moves the sprite to a shared object list. Releasing the bonus over the zone
 * hands it to DropBonus. Once the drag collider is off and the player touches it, it hides itself
 * and asks the player's ManagerState to switch to the subclass's state class.
 */
using UnityEngine;
using System;

public class Bonus : MonoBehaviour {

	protected bool mInteractBonusZone = false;
	protected bool mDragBegin = false;
	protected Transform mTransformBonusSprite;
	protected string mNameClass;
	protected string mNameBonus;
	protected Collider colliderParent;
	protected BonusContainer mBonusContainer;
	protected BonusZone mBonusZone;
	protected TBFingerUp mFingerUp;
	protected ManagerState mManagerState;
	protected Ball mBall;
	protected Collider mBonusCollider;
	protected Collider mDragCollider;

	public string GetNameBonus() {
		return mNameBonus;
	}
	
	/// <summary>
	/// Uses a fixed depth in the hierarchy: the parent is the sprite with the drag collider, the
	/// grandparent is the BonusContainer and the great-grandparent is the BonusZone. Collisions
	/// with the zone start out ignored.
	/// </summary>
	protected void Awake() {
		Transform parent = transform.parent;
		mTransformBonusSprite = transform.parent;
		colliderParent = mTransformBonusSprite.collider;
		mFingerUp = parent.GetComponent<TBFingerUp>();
		mBonusZone = parent.parent.parent.GetComponent<BonusZone>();
		mBonusCollider = collider;
		mBonusContainer = transform.parent.parent.GetComponent<BonusContainer>();
		mDragCollider = parent.collider;
		// Turns off collisions between layer 11 and layers 0 and 11, and between this bonus's own
		// two colliders.
		Physics.IgnoreLayerCollision(11, 0, true);
		Physics.IgnoreLayerCollision(11, 11, true);
		Physics.IgnoreCollision(mBonusCollider, mDragCollider, true);	
		IgnoreCollision(true);
		GameObject ball = GameObject.Find("ball");
		mBall = ball.GetComponent<Ball>();
	}

	private void IgnoreCollision(bool val) {		
		Physics.IgnoreCollision(mBonusCollider, mBonusZone.collider, val);
		Physics.IgnoreCollision(mDragCollider, mBonusZone.collider, val);
	}

	//When Intant BONUS
	void OnTriggerStay(Collider other) 
	{	
		// Fires only while the parent's drag collider is disabled. The name check keeps other
		// bodies from triggering the switch.
		if(other.name.Equals(Const.PLAYER_NAME) && !colliderParent.enabled) {
			gameObject.active = false;
			mTransformBonusSprite.gameObject.active = false;
			ManagerState managerState = other.GetComponent<ManagerState>();
			managerState.StartChangeState(mNameClass);	
		}
	}	

	void OnTriggerEnter(Collider other) {
		mInteractBonusZone = other.name.Equals("bonus-zone");
		if (mInteractBonusZone) {
			mBonusZone = other.GetComponent<BonusZone>();
		}	
	}

	void OnTriggerExit(Collider other) {
		if (other.name.Equals("bonus-zone")) {
			mInteractBonusZone = false;
		}	
	}

	void OnDragBegin() {
		mDragBegin = true;
		// The sprite is still in its container only while its parent has the same name. So the
		// count is taken, the next bonus activated and zone collisions enabled only on the first
		// drag out.
		if (mTransformBonusSprite.parent != null && mTransformBonusSprite.parent.gameObject.name.Equals(mTransformBonusSprite.name)) {
			mTransformBonusSprite.parent = GameObject.Find(Const.GAMEOBJECT_INDESTRUCTIBLE_OBJECT_LIST).transform;
			mBonusContainer.Take();
			mBonusZone.ActivateNextBonus(mBonusContainer.transform);
			IgnoreCollision(false);
		}	
		mTransformBonusSprite.position = new Vector3(mTransformBonusSprite.position.x, mTransformBonusSprite.position.y, Const.Z_BONUS_DRAGGING);
	}

	void OnTap() {}

	void OnFingerUp() {
		if (mDragBegin) {
			mDragBegin = false;
			enabled = true;
			if (mInteractBonusZone) {
				PutToPanel();
			} else {
				mTransformBonusSprite.position = new Vector3(mTransformBonusSprite.position.x, mTransformBonusSprite.position.y, Const.Z_BONUS_REST);
			}
		}
	}

	void PutToPanel() {
		// Runs only when the sprite's parent name differs from the sprite's own, meaning it was
		// already taken out of a container.
		if (mTransformBonusSprite.parent != null && !mTransformBonusSprite.parent.gameObject.name.Equals(transform.parent.name)) {
			mBonusZone.DropBonus(this);
			mBonusContainer = mBonusZone.transform.FindChild(transform.parent.name).GetComponent<BonusContainer>();
			IgnoreCollision(true);
		}
	}

	public static Transform PickObject(Vector2 screenPos) {                    
		Ray ray = Camera.main.ScreenPointToRay(screenPos);		
        RaycastHit hitInfo;
        // Hits only layer 3, within 50 units along the ray.
        if (Physics.Raycast(ray, out hitInfo, 50, 1 << 3)) {
			return hitInfo.transform;
		}                               
        return null;
    }
}
