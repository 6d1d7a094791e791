/*
 * Moves "icon" off the thumb onto the sequence object, keeping its world position. It then resets
 * the thumb to "finger" and completes.
 */
using UnityEngine;

public class PutSwitcher : CustomAction
{   
    void Start()
    {
        GameObject action = GameObject.Find(Const.SEQUENCE_ACTION_OBJECT);
        Transform transform = action.transform;
        Transform thumb = transform.FindChild("thumb");
        Transform icon = thumb.FindChild("icon");
        icon.transform.parent = action.transform;
        tk2dSprite sprite = thumb.GetComponent<tk2dSprite>();
        sprite.spriteId = sprite.GetSpriteIdByName("finger");

        Complete();
    }
}
