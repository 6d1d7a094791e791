/*
 * Moves this object with the first touch. A touch that begins on its collider arms dragging, each
 * move adds the finger's screen delta converted to graphic units, and the end disarms it. The
 * translation runs every touched frame after the phase handler, so the Stationary and Ended phases
 * zero it first.
 */
using UnityEngine;

public class Dragable : MonoBehaviour
{
    private bool mTouched  = false;
    private Vector2 mFingerPos = Vector2.zero;
    private Vector2 mOffset = Vector2.zero;

    void Update()
    {
        if (Input.touchCount >= 1)
        {
            Touch touch = Input.GetTouch(0);
            switch(touch.phase)
            {
                case TouchPhase.Began:
                    OnBeganTouch(touch);
                    break;
                case TouchPhase.Moved:
                    OnMovedFinger(touch);
                    break;
                case TouchPhase.Stationary:
                    OnStationary(touch);
                    break;
                case TouchPhase.Canceled:
                case TouchPhase.Ended:
                    OnEndedTouch();
                    break;
            }
			// Applies the offset in local space, as Translate does by default.
			transform.Translate(mOffset.x, mOffset.y, 0);
        }    
    }

	private void OnEndedTouch() {
		mOffset = Vector2.zero;
		mTouched = false;
	}

	private void OnStationary(Touch touch) {
		mFingerPos = touch.position;
		mOffset = Vector2.zero;
	}

	private void OnMovedFinger(Touch touch) {
		if (!mTouched) return;
		mOffset = touch.position - mFingerPos;
		// Converts pixels to graphic units using the ratio of graphic size to screen size on each
		// axis.
		mOffset.x *= Const.WIDTH_GRAPHIC / Screen.width;
		mOffset.y *= Const.HEIGHT_GRAPHIC / Screen.height;
		mFingerPos = touch.position;
	}

	private void OnBeganTouch(Touch touch) {
		mOffset = Vector2.zero;
		mFingerPos = touch.position;
		Ray ray = Camera.main.ScreenPointToRay(touch.position);		
		RaycastHit hitInfo;
		bool hit = Physics.Raycast(ray, out hitInfo);
		// Only a ray hit on this exact object arms the drag. A miss leaves mTouched as the last
		// end left it, which is false.
		if (hit && hitInfo.collider.gameObject.Equals(gameObject)) 
			mTouched = true;
	}
}
