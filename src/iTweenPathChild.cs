using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A named path like iTweenPath, its nodes relative to this object's position.
/// </summary>
public class iTweenPathChild : MonoBehaviour {

	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	private static List<iTweenPathChild> mPaths = new List<iTweenPathChild>();

	void OnEnable() {
		mPaths.Add(this);
	}

	void OnDisable() {
		mPaths.Remove(this);
	}

	/// <summary>
	/// The nodes of the enabled path of that name (any case), in world space, or null.
	/// </summary>
	public static Vector3[] GetPath(string requestedName) {
		foreach(iTweenPathChild path in mPaths) {
			if(string.Equals(path.pathName, requestedName, StringComparison.OrdinalIgnoreCase)) {
				Vector3[] points = new Vector3[path.nodes.Count];
				for(int i = 0; i < points.Length; i++) {
					points[i] = path.transform.position + path.nodes[i];
				}
				return points;
			}
		}
		Debug.Log("No path with that name (" + requestedName + ") exists! Are you sure you wrote it correctly?");
		return null;
	}
}
