/*
 * Places a panning plane, this transform by default, at the target's x,y plus a pan offset,
 * clamped to a bounding box. Finger drags that do not start on a dragable-tagged object move an
 * ideal offset. That offset is clamped so that target plus offset stays inside the box. Update
 * eases the real offset toward the ideal each frame, and the target setter rebases both offsets.
 */
using UnityEngine;
using System;

public class FollowCamera : MonoBehaviour
{
    private Transform target;

	public bool allowPanning = false;
    public bool allowFollow = true;
    public bool allowUserPannig = true;
    public Transform panningPlane;
    public float panningSensitivity = 5;
    public bool smoothPanning = true;
    public float smoothPanningSpeed = 7;
    public Rec boundingBox; 
    
    private Vector3 idealPanOffset = Vector3.zero;
    private Vector3 panOffset = Vector3.zero;
    

    public Transform Target
    {
        get { return target; }
        set 
        {
            // Rebases the offsets from the earlier target, if any, onto the new one, so target plus
            // offset still gives the current camera position.
            if (target != null)
            {
                panOffset += target.position;
                IdealPanOffset += target.position;
            }
            target = value;
            panOffset -= target.position;
            IdealPanOffset -= target.position;
        }
    }

    public Vector3 IdealPanOffset
    {
        get { return idealPanOffset; }
        set 
        {
            idealPanOffset = value;
        }
    }

    void Start()
    {
        // Starting both offsets at the plane's position means that, with no target, Apply leaves
        // the plane where it is, clamped to the box.
        if (!panningPlane) panningPlane = transform;
        panOffset = panningPlane.position;
        IdealPanOffset = panOffset;

        if (rigidbody) rigidbody.freezeRotation = true;
        Apply();
    }

    private void OnEnable()
    {
        FingerGestures.OnDragBegin += OnDragBegin;
        FingerGestures.OnDragMove += OnDragMove;
    }

    private void OnDisable()
    {
        FingerGestures.OnDragBegin -= OnDragBegin;
        FingerGestures.OnDragMove -= OnDragMove;
    }

    void OnDragBegin(Vector2 fingerPos, Vector2 startPos)
    {
        GameObject pickedObject = PickObject(startPos);
        // Pans on a drag that starts on empty space or on any object not tagged dragable.
        allowPanning = pickedObject != null && pickedObject.tag.Equals("dragable") ? false : true;
    }

    private void OnDragMove(Vector2 fingerPos, Vector2 delta)
    {
        if (allowPanning)
        {
            // The view moves opposite to the finger. For example, with sensitivity 5, a 10 pixel
            // drag to the right moves the offset 1 unit left along the plane's right axis.
            Vector3 totalDelta = -0.02f * panningSensitivity * (panningPlane.right * delta.x + panningPlane.up * delta.y);
			IdealPanOffset += totalDelta;
			IdealPanOffset = RestrictPanOffset(IdealPanOffset);
        }
    }

    void Apply()
    {
        if (!allowFollow || !allowUserPannig) return;

        // Closes a share of the gap each frame. For example, at 60 fps with speed 7, about 12
        // percent of the gap is closed per frame.
        panOffset = smoothPanning ? Vector3.Lerp(panOffset, IdealPanOffset, Time.deltaTime * smoothPanningSpeed) : IdealPanOffset;

        Vector3 targetPos = target != null ? new Vector3(target.position.x, target.position.y, 0) : Vector3.zero;
        panningPlane.position = RestrictOffset(targetPos + panOffset);
   }

    void Update()
    {
        // With no target, Apply stops once the offset is within 0.001 of the ideal. With a target,
        // Apply runs every frame to follow it.
        if (target == null && Utils.IsFloatEquals(panOffset.x, IdealPanOffset.x, 0.001f) && Utils.IsFloatEquals(panOffset.y, IdealPanOffset.y, 0.001f)) {
            return;
        }
    	Apply();
    }

	/// <summary>
	/// Clamps x to left and right and y to down and up. If left exceeds right, right wins because
	/// it is checked last.
	/// </summary>
	private Vector3 RestrictOffset(Vector3 offset) {
    	if (offset.x < boundingBox.left) offset.x = boundingBox.left;
    	if (offset.x > boundingBox.right) offset.x = boundingBox.right;
    	if (offset.y < boundingBox.down) offset.y = boundingBox.down;
    	if (offset.y > boundingBox.up) offset.y = boundingBox.up;
    	offset.z = panningPlane.position.z;
    	return offset;
	}

	private Vector3 RestrictPanOffset(Vector3 offset) {
		// Converts the offset to a world position, clamps it, then converts it back.
		offset = offset + (target != null ? target.position : Vector3.zero);
    	offset = RestrictOffset(offset);
    	offset = offset - (target != null ? target.position : Vector3.zero);
    	return offset;
	}

    public GameObject PickObject(Vector2 screenPos) {                    
		Ray ray = Camera.main.ScreenPointToRay(screenPos);		
        RaycastHit hitInfo;
        // Unlike Bonus.PickObject, this raycast has no range or layer limit.
        if (Physics.Raycast(ray, out hitInfo)) {
			return hitInfo.collider.gameObject;
		}                               
        return null;
    }

    [Serializable]
	public class Rec {
		public bool active;
		public float left;
		public float up;
		public float right;
		public float down;

		public Rec(bool _active) {
			active = _active;		
		}
	}
}
