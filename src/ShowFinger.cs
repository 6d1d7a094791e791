/*
 * Creates the finger prefab under the sequence object at "/positions/finger" and completes when it
 * has faded in. Later actions find it by the name "thumb".
 */
using UnityEngine;

public class ShowFinger : CustomAction
{  
    void Start()
    {
        GameObject thumb = (GameObject)Instantiate(Resources.Load("prefab/_tutorial/finger"));
        thumb.name = "thumb";
        thumb.transform.parent = GameObject.Find(Const.SEQUENCE_ACTION_OBJECT).transform;
        thumb.transform.position = GameObject.Find("/positions/finger").transform.position;
        thumb.GetComponent<Fader>().FadeIn(iTween.Hash("oncomplete", "OnComplete_FadeIn", "oncompletetarget", gameObject));
    }

    void OnComplete_FadeIn()
    {
        Complete();
    }
}
