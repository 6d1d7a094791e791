/*
 * Destroys the "player" icon on "thumb", shows the plain "finger" sprite and completes at once.
 */
using UnityEngine;

public class PutBall : CustomAction
{
   
    void Start()
    {
        GameObject thumb = GameObject.Find("thumb");

        tk2dSprite sprite = thumb.GetComponent<tk2dSprite>();
        GameObject icon = thumb.transform.FindChild("player").gameObject;
        Destroy(icon);
        sprite.spriteId = sprite.GetSpriteIdByName("finger");

        Complete();
    }
}
