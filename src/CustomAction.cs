/*
 * A Listener action that records whether it is done; Complete also sends the message named under
 * "OnComplete" to the "OnCompleteTarget" object from its property.
 */
using UnityEngine;

public class CustomAction : Listener {

	protected bool mComplete = false;

	public Property property = new Property();

	protected void Complete() {
		mComplete = true;
		string method = property.Get<string>("OnComplete");
		if(method != null) {
			GameObject target = property.Get<GameObject>("OnCompleteTarget");
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
	}

	protected void Incomplete() {
		mComplete = false;
	}

	public virtual bool IsComplete() {
		return mComplete;
	}
}
