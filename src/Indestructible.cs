/*
 * Marks this object, and by recursion each descendant present at Start, to survive scene loads.
 */
using UnityEngine;

public class Indestructible : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		DontDestroyChild(transform);
	}
	
	private void DontDestroyChild(Transform transformChild) {
		DontDestroyOnLoad(transformChild.gameObject);
		foreach(Transform child in transformChild) {
			DontDestroyChild(child);
		}
	}
}
