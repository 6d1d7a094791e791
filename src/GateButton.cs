/*
 * On the player's entry, shows the pressed sprite and plays a sound. It then destroys its own
 * collider so it fires only once, and sends TriggerOn to each object in receives.
 */
using UnityEngine;
using System.Collections.Generic;

public class GateButton : MonoBehaviour {

	public List<GameObject> receives;
	
	private void OnTriggerEnter(Collider other) {	
		if (!other.name.Equals(Const.PLAYER_NAME)) { return; }
		
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("button-on");
			
		AM.Instance.Play("button-push");
		Destroy(collider);
			
		foreach(GameObject go in receives) {
			go.SendMessage("TriggerOn", SendMessageOptions.DontRequireReceiver);
		}
	}
}
