/*
 * Same flow as MagicAct1, but SequenceActionHelper.CreateToolTipForMagic builds the tooltip from
 * text id "magic-try-barrel-bang" plus the callback pairs given here.
 */
using UnityEngine;

public class MagicAct2 : MonoBehaviour {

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
		// Only three callbacks are registered; ToolTip_OnShow_Complete is not used here.
		property.Add("ToolTip_OnClose_Complete", gameObject);
		property.Add("ToolTip_OnType_Start", gameObject);
		property.Add("ToolTip_OnType_Complete", gameObject);
		SequenceActionHelper.CreateToolTipForMagic("magic-try-barrel-bang", property);
	}

	void ToolTip_OnType_Start(Property prop) {
		GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-talk");
	}
	
	void ToolTip_OnType_Complete(Property prop) {
		GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-idle");
	}
	
	/// <summary>
	/// The ball can be dragged again only after the tooltip closes.
	/// </summary>
	void ToolTip_OnClose_Complete(Property prop) {
		GameObject.Find("magic").GetComponent<tk2dAnimatedSprite>().Play("magic-idle");
		mBallDragable.active = true;
	}

}
