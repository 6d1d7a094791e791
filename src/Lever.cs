/*
 * Runs a lever that flips only when the player enters from the side set by directionTurn. On a
 * matching entry it mirrors its z rotation with iTween and destroys its collider. When the turn
 * completes, it sends TriggerOn to receiver and places a lever-on sprite over it.
 */
using UnityEngine;

public class Lever : MonoBehaviour {
	
	public Vector3 directionTurn;
	public GameObject receiver;
	
	private void OnTriggerEnter(Collider other) {
		if (!other.gameObject.name.Equals(Const.PLAYER_NAME)) { return; }
		
		var eulerRotate = transform.parent.localEulerAngles.z;
		
		var direction = 0f;
		var directionLever = 0f;
		
		var point = transform.FindChild ("point");
		Vector3 center = transform.position;
		if (point != null) {
			center = point.position;
		}
		
		Vector3 relativePos = center - other.transform.position;
		float distance = relativePos.magnitude;
		// dir is the unit vector from the player to the centre; with the centre at x=2 and the
		// player at x=0, dir.x is 1, so only a positive directionTurn.x lets the lever turn.
		Vector3 dir = relativePos / distance;
		
		// A parent at exactly 0 or 180 degrees compares x; any other angle compares y.
		if (eulerRotate == 0 || eulerRotate == 180) {
			direction = dir.x;
			directionLever = directionTurn.x;
		} else {
			direction = dir.y;
			directionLever = directionTurn.y;
		}
	
		if (direction > 0 && directionLever > 0 || direction < 0 && directionLever < 0) {
			AM.Instance.Play("lever-turn");
			var rotation = transform.localEulerAngles.z;
			// The rotation is mirrored across zero, so 30 degrees becomes 330.
			var rotationTo = 360 - rotation;

			iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0, 0, rotationTo), "easetype", iTween.EaseType.easeOutSine, "islocal", true, "time", 0.7f, "oncomplete", "OnRotate_Complete"));
			Destroy(collider);
		}
	}
	
	private void OnRotate_Complete() {
		if (receiver == null) {
			Debug.LogError("receiver is empty");
			return;
		}
		
		receiver.SendMessage("TriggerOn", SendMessageOptions.DontRequireReceiver);
		
		var position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.01f);
		GameObject leverOn = Instantiate(Resources.Load("prefab/_gameobject/lever-on"), position, transform.rotation) as GameObject;
		leverOn.name = "level-on";
		leverOn.transform.parent = transform.parent;
		tk2dSprite sprite = leverOn.GetComponent<tk2dSprite>();
		// The lever-on sprite starts fully transparent before the fade components are added.
		sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, 0);
		
		sprite.gameObject.AddComponent<Fader>();
		FadeLoop fade = sprite.gameObject.AddComponent<FadeLoop>();
		fade.delay = 0;
		fade.min = 0;
		fade.time = 0.6f;
	}
}
