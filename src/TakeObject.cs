/*
 * Loads the resource at "go", names it "name" and makes it 70% opaque. It is attached to the thumb
 * 0.1 along z, and the thumb shows "finger-press". PutSwitcher and PutBall find the names "icon"
 * and "player".
 */
using UnityEngine;

public class TakeObject : CustomAction
{    
    void Start()
    {
        //Find GameObject
        GameObject thumb = GameObject.Find(Const.SEQUENCE_ACTION_OBJECT).transform.FindChild("thumb").gameObject;
        string goName = property.Get<string>("go");
        //Take Object
        GameObject go = (GameObject)Instantiate(Resources.Load(goName));
        go.name = property.Get<string>("name");
        tk2dSprite sprite = go.GetComponent<tk2dSprite>();
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0.7f);
        go.transform.parent = thumb.transform;
        go.transform.localPosition = new Vector3(0, 0, 0.1f);
        tk2dSprite thumbSprite = thumb.GetComponent<tk2dSprite>();

        thumbSprite.spriteId = thumbSprite.GetSpriteIdByName("finger-press");

        Complete();
    }
}
