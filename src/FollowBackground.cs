/*
 * Moves this object by half of each camera movement. Frames where the camera has not moved in x or
 * y are skipped, and mLastPosition is left unchanged on those frames.
 */
using UnityEngine;

public class FollowBackground : MonoBehaviour
{
    public Transform camera;
    private Vector3 mLastPosition;
    private Transform mTransform;

    void Start()
    {
        mTransform = transform;
        mLastPosition = camera.position;
    }

    void LateUpdate()
    {
        Vector3 delta = camera.position - mLastPosition;
        if (Utils.IsFloatEquals(delta.x, 0) && Utils.IsFloatEquals(delta.y, 0)) {
            return;
        }
        mTransform.position += delta * 0.5f;
        mLastPosition = camera.position;
    }
}
