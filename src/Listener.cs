/*
 * Stores pairs of method name and target object, and forwards a message by that name to its
 * registered target unless the target is this listener's own object.
 */
using System;
using System.Collections;
using UnityEngine;

public class Listener : MonoBehaviour {

	protected Property mProperty = new Property();

	/// <summary>
	/// Keys are method names and Add overwrites, so each name holds one target; registering the
	/// same name again replaces the earlier target.
	/// </summary>
	public void AddListener (string methodName, GameObject target) {

		mProperty.Add(methodName, target);

	}

	protected void RiseOtherObjects(string methodName) {

		foreach (DictionaryEntry entry in mProperty.prop) {
			if(entry.Key.Equals(methodName)) {
				GameObject target = (GameObject) entry.Value;
				// This overload sends the listener's whole mProperty table as the message
				// argument.
				if(!(target.Equals(gameObject))) {
					target.SendMessage(methodName, mProperty, SendMessageOptions.DontRequireReceiver);
				}
			}
		}

	}

	protected void RiseOtherObjects(string methodName, Property param) {
		foreach (DictionaryEntry entry in mProperty.prop) {
			if(entry.Key.Equals(methodName)) {
				// Null targets are skipped here.
				if(entry.Value == null) {
					continue;
				}
				GameObject target = (GameObject) entry.Value;
				if(!(target.Equals(gameObject))) {
					target.SendMessage(methodName, param, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}

}
