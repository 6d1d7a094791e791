/*
 * Detaches "goChild" from its parent and sets the sprite of "goParent" to "finger", then completes
 * at once.
 */
using UnityEngine;

public class PutObject : CustomAction {

    void Start() {
        GameObject go = property.Get<GameObject>("goChild");
        go.transform.parent = null;

        GameObject parent = mProperty.Get<GameObject>("goParent");
        tk2dSprite sprite = parent.GetComponent<tk2dSprite>();
        sprite.spriteId = sprite.GetSpriteIdByName("finger");

        Complete();
    }
}
