/*
 * Calls ThornIn on the first player State to stay inside; once the recorded state name is
 * non-empty, later stays are ignored.
 */
using UnityEngine;

public class Thorn : MonoBehaviour {
	
	public static float drag = 2f;
	public static float angularDrag = 1f;
	
	private string mNameStateTouched = string.Empty;
	
	private void OnTriggerStay(Collider other) {
		if (other.name.Equals(Const.PLAYER_NAME) && mNameStateTouched.Length == 0) {
			var state = other.GetComponent<State>();
			
			if (state != null) {
				mNameStateTouched = state.GetNameState();
				state.ThornIn();
			}
		}
	}
}
