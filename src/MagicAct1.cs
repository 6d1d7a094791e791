/*
 * Runs a scripted tooltip scene: the ball's draggable part is disabled at start, and one second
 * later a ShowMagic step and a tooltip are queued on the camera's SequenceAction. The tooltip
 * callbacks switch the "magic" sprite between talking and idle, and closing the tooltip enables
 * the ball again.
 */
using UnityEngine;

public class MagicAct1 : MonoBehaviour {

	GameObject mBallDragable;

	// Use this for initialization
	void Start () {
		mBallDragable = GameObject.Find("/ball/dragable");
		mBallDragable.active = false;
		Invoke("CreateToolTip", 1);
	}

	void CreateToolTip() {
		Property property = new Property();
		property.Add("class", "ShowMagic"); 
		Camera.main.gameObject.GetComponent<SequenceAction>().Add(property);

		property = new Property();
		Vector3 position = GameObject.Find("magic-position").transform.position;
		property.Add("class", "CreateToolTip");
		// A text id prefix, in the shape of L10n ids such as "magic-1-1".
		property.Add("textId", "magic-1-");
		property.Add("size", 3);
		property.Add("initialPosition", new Vector3(position.x, position.y, Const.Z_TOOL_TIP));
		// The tooltip moves from the "magic-position" object to 60 units right and 60 up, staying
		// at the tooltip depth.
		property.Add("targetPosition", new Vector3(position.x + 60, position.y + 60, Const.Z_TOOL_TIP));
		// Keys are callback names and values the object that receives them, the same shape
		// Listener stores, so the tooltip's events reach the methods below.
		property.Add("ToolTip_OnClose_Complete", gameObject);
		property.Add("ToolTip_OnShow_Complete", gameObject);
		property.Add("ToolTip_OnType_Start", gameObject);
		property.Add("ToolTip_OnType_Complete", gameObject);
		Camera.main.gameObject.GetComponent<SequenceAction>().Add(property);
	}

	void ToolTip_OnType_Start(Property prop) {
		GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-talk");
	}

	void ToolTip_OnType_Complete(Property prop) {
		GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-idle");
	}

	void ToolTip_OnClose_Complete(Property prop) {
		GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-idle");
		mBallDragable.active = true;
	}

}
