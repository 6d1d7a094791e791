/*
 * Tweens "go" linearly to "destinationPosition"; "speed" is passed as iTween's time in seconds.
 * The action completes in the tween's callback.
 */
using UnityEngine;

public class MoveObject : CustomAction
{   
    void Start()
    {
        GameObject go = property.Get<GameObject>("go");
        Vector3 destinationPosition = property.Get<Vector3>("destinationPosition");
        float speed = property.Get<float>("speed");

        iTween.MoveTo(go, iTween.Hash("position", destinationPosition, "time", speed, "easetype", iTween.EaseType.linear, "oncomplete", "OnMove_Complete", "oncompletetarget", gameObject));
    }

    private void OnMove_Complete()
    {
        Complete();
    }
}
