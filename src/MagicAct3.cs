/*
 * Hides the draggable ball, then a second later queues on the camera's SequenceAction the
 * ShowMagic action and two tooltips. While a tooltip types, "magic" plays its talk animation.
 */
using UnityEngine;

public class MagicAct3 : MonoBehaviour {

    private GameObject mBallDragable;

	// Use this for initialization
	void Start () {
        mBallDragable = GameObject.Find("/ball/dragable");
        // Stays inactive until the "put-switcher" tooltip closes.
        mBallDragable.active = false;

        // Invoke calls the method by name, so renaming CreateToolTip breaks this.
        Invoke("CreateToolTip", 1f);
    }

    private void CreateToolTip() {
        Property propMagic = new Property();
        propMagic.Add("class", "ShowMagic");
        // The camera must already have a SequenceAction, since only GetComponent is used.
        Camera.main.gameObject.GetComponent<SequenceAction>().Add(propMagic);

        Property property3 = new Property();
        // Registers this object under the listener keys, so the tooltip sends those messages here.
        property3.Add("ToolTip_OnClose_Complete", gameObject);
        property3.Add("ToolTip_OnType_Start", gameObject);
        property3.Add("ToolTip_OnType_Complete", gameObject);
        // Queued after ShowMagic, which creates the object named "magic" that the handlers below
        // find.
        SequenceActionHelper.CreateToolTipForMagic("try-to-get-shore", property3);

        Property prop = new Property();
        Vector3 position = Camera.main.gameObject.transform.FindChild("bonus-zone").FindChild("wood").position;
        prop.Add("class", "CreateToolTip");
        prop.Add("textId", "put-switcher");
        prop.Add("initialPosition", new Vector3(position.x, position.y, Const.Z_TOOL_TIP));
        prop.Add("targetPosition", new Vector3(position.x + 60f, position.y + 60f, Const.Z_TOOL_TIP));
        prop.Add("ToolTip_OnClose_Complete", gameObject);
        prop.Add("ToolTip_OnType_Start", gameObject);
        prop.Add("ToolTip_OnType_Complete", gameObject);
        Camera.main.gameObject.GetComponent<SequenceAction>().Add(prop);
    }

    void ToolTip_OnType_Start(Property prop) {
        GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-talk");
    }

    void ToolTip_OnType_Complete(Property prop) {
        GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-idle");
    }

    void ToolTip_OnClose_Complete(Property property) {
        GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-idle");

        string id = property.Get<string>("id");
        // Only the second tooltip activates the ball; "try-to-get-shore" just resets the
        // animation.
        if (id.Equals("put-switcher")) {
            mBallDragable.active = true;
        }
    }

}
