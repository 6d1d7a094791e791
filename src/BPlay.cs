/*
 * Level-select button whose object name is a level number: a click loads the scene "cave-" plus
 * that name, and only if that scene can be loaded.
 */
using UnityEngine;

public class BPlay : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Sends tk2dUIItem clicks by message to this object's private OnClick.
		GetComponent<tk2dUIItem>().sendMessageTarget = gameObject;
		GetComponent<tk2dUIItem>().SendMessageOnClickMethodName = "OnClick";
	}
	
	private void OnClick () {
		AM.Instance.Play("button-click-play");
		collider.enabled = false;
		
		string levelName = "cave-" + name;
		if (Application.CanStreamedLevelBeLoaded(levelName)) {
			// Disables the colliders of every sibling under the same parent, this button included.
			foreach (Transform transform in transform.parent) {
				transform.collider.enabled = false;
			}
			
			// A button named "3" sets CurrentLevel to 3 and loads "cave-3"; the name must parse as
			// an integer.
			PlayerPreference.CurrentLevel = int.Parse(name);
			LevelLoader.Instance.Load(levelName);
		}
	}
}
