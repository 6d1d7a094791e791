/*
 * TriggerOn destroys the first spring joint whose connected body is named "magnet", then plays the
 * magnet's idle clip.
 */
using UnityEngine;

public class Hammer : MonoBehaviour {
	
	public GameObject magnet;
	
	void TriggerOn() {
		SpringJoint[] joints = GetComponents<SpringJoint>();
		for(var i = 0; i < joints.Length; i++) {
			if (joints[i].connectedBody.name.Equals("magnet")) {
				Destroy(joints[i]);
				break;
			}
		}
		
		magnet.GetComponent<tk2dSpriteAnimator>().Play("magnet-idle");
	}
}
