/*
 * On any collision, rotates to `angle` degrees around z over 0.4 s.
 */
using UnityEngine;

public class Spring : MonoBehaviour {
	
	public float angle = 90f;
	
	private void OnCollisionEnter(Collision other) {
		iTween.RotateTo(gameObject, iTween.Hash("rotation", new Vector3(0f, 0f, angle), "time", 0.4f, "easeType", iTween.EaseType.linear));
	}
	
	void Update () {
	}
}
