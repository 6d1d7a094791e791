/*
 * Clicked eases the main camera to destinationPosition over mTime seconds. The completion callback
 * then cancels any tweens left on the camera.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    protected float mTime = 1f;
    public Vector3 destinationPosition = Vector3.zero;

    public void Clicked ()
    {
        LeanTween.move(Camera.main.gameObject, destinationPosition, mTime, new object[] {
            "ease", LeanTweenType.easeOutSine,
            "onComplete", "OnComplete_Move",
            "onCompleteTarget", gameObject
        });
    }

    void OnComplete_Move()
    {
        LeanTween.cancel(Camera.main.gameObject);
    }
}
