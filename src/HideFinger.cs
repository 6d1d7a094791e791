/*
 * Fades out the "thumb" child of the sequence object and completes only in the fade's callback.
 */
using UnityEngine;

public class HideFinger : CustomAction 
{
    void Start()
    {
        GameObject thumb = GameObject.Find(Const.SEQUENCE_ACTION_OBJECT).transform.FindChild("thumb").gameObject;
        thumb.GetComponent<Fader>().FadeOut(iTween.Hash("oncomplete", "OnComplete_FadeOut", "oncompletetarget", gameObject));
    }
    void OnComplete_FadeOut()
    {
        Complete();
    }
}
