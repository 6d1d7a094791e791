/*
 * Start sets nameObjectAsSoundId on an AudioPlayer3D if one is present. TriggerOn switches to the
 * off sprite, destroys every joint and the AudioSource, and removes the "gravity" child.
 */
using UnityEngine;

public class Ufo : MonoBehaviour {
	
	void Start() {
		var audioPlayer = GetComponent<AudioPlayer3D>();
		
		if (audioPlayer != null) {
			audioPlayer.nameObjectAsSoundId = true;
		}
	}
	
	void TriggerOn() {
		var sprite = GetComponent<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName("ufo-off");
		
		Joint[] joints = GetComponents<Joint>();
		for(var i = 0; i < joints.Length; i++) {
			Destroy(joints[i]);	
		}
		
		Destroy(GetComponent<AudioSource>());
		Destroy(transform.FindChild("gravity").gameObject);
	}
}
