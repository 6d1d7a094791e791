/*
 * On each OnDragMove it limits the drag handle to a horizontal distance from its parent. Once the
 * handle is pulled past that limit, it stays pinned at the limit until the mouse moves back toward
 * the parent.
 */
using UnityEngine;

public class BallDragable : MonoBehaviour 
{
	private Vector3 mStartPosition = Vector3.zero;
	
	public float distance = 350f;
	public float currentDistance = 0f;
	
	private float mMouseDistance = 0f;
	
	void Start()
	{
		mStartPosition = transform.position;
	}
	
	void OnDragMove()
	{
		mStartPosition = transform.parent.transform.position;
		
		Vector3 distance = mStartPosition - transform.position;
		currentDistance = distance.magnitude;					
		
		// Divides by the length, so the handle must not sit exactly on the parent.
		Vector3 directionNormalized = distance / currentDistance;
		
		// For example, with the parent at x 0 and the handle at x -500, the direction x is 1 and
		// the pinned x is 0 - 350 = -350.
		Vector3 dragPosition = new Vector3(
			mStartPosition.x - this.distance * directionNormalized.x, 
			transform.position.y,
			transform.position.z);
	
		
		Vector3 mouseCoord = Camera.mainCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, Input.mousePosition.z));
		mouseCoord.z = 0;
		
		// A nonzero mouse offset keeps the handle pinned even after it moves back within range.
		if(currentDistance > this.distance || mMouseDistance != 0) {
			transform.position = dragPosition;
			
			// mouse calc
			mMouseDistance = mouseCoord.x - dragPosition.x;
			// The offset is cleared when the mouse is on the parent's side of the pinned point,
			// which releases the pin.
			if(mMouseDistance < 0 && directionNormalized.x < 0)
				mMouseDistance = 0;
			if(mMouseDistance > 0 && directionNormalized.x > 0)
				mMouseDistance = 0;
		}
	}
}
