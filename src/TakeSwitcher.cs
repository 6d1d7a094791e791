/*
 * Creates a bubble named "icon" at alpha 120/255 (about 0.47) and attaches it to the object named
 * "thumb" at its position. The thumb then shows "finger-press" and the action completes.
 */
using UnityEngine;

public class TakeSwitcher : CustomAction
{   
    void Start()
    {
        //Find GameObject
        GameObject thumb = GameObject.Find("thumb");

        GameObject icon = (GameObject)Instantiate(Resources.Load("prefab/_bonus/bubble-simple"));
        icon.name = "icon";
        tk2dSprite iconSprite = icon.GetComponent<tk2dSprite>();
        Color c = iconSprite.color;
        c.a = 120 / 255f;
        iconSprite.color = c;

        // Set before parenting, so the bubble sits exactly on the thumb.
        icon.transform.position = thumb.transform.position;
        icon.transform.parent = thumb.transform;
        tk2dSprite thumbSprite = thumb.GetComponent<tk2dSprite>();

        thumbSprite.spriteId = thumbSprite.GetSpriteIdByName("finger-press");

        Complete();
    }
}
