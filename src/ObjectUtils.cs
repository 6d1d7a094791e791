using UnityEngine;

public class ObjectUtils {

	/// <summary>
	/// The object of the nearest collider under the screen point, on any layer, or null.
	/// </summary>
	public static GameObject PickObject(Vector2 screenPos) {
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		RaycastHit hitInfo;
		if(Physics.Raycast(ray, out hitInfo)) {
			return hitInfo.collider.gameObject;
		}
		return null;
	}
}
