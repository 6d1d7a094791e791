using UnityEngine;

/// <summary>
/// Base for constrained drags. The start position is captured in Start, before any movement, and x
/// and y are allowed by default.
/// </summary>
public abstract class Drag : MonoBehaviour 
{
	protected Vector3 mStartPosition = Vector3.zero;
	protected Vector3 mAllowDirection = new Vector3(1, 1, 0);
	protected float mDistance = 1024;

	// All drags determine the direction with just one vector
	public void SetAllowDirection(Vector3 direction) {
		mAllowDirection = direction;
	}	

	// set distance
	public void SetDistance (float distance) {
		mDistance = distance;
	}

	void Start() {
		mStartPosition = transform.position;
	}
}
