using UnityEngine;

/// <summary>
/// Returns to the main menu when a finger tap hits no object that ObjectUtils.PickObject can find,
/// so a tap on empty space leaves the screen.
/// </summary>
public class BToMainMenuFree : MonoBehaviour
{
	/// <summary>
	/// The tap handler is attached only while this component is enabled.
	/// </summary>
	private void OnEnable () {
        FingerGestures.OnFingerTap += OnFingerTap;
    }
	
	private void OnDisable () {
        FingerGestures.OnFingerTap -= OnFingerTap;
	}
	
	/// <summary>
	/// It is also removed on destroy, so a destroyed component leaves no handler behind on the
	/// static event.
	/// </summary>
	private void OnDestroy () {
		FingerGestures.OnFingerTap -= OnFingerTap;
	}
	
	private void OnFingerTap (int fingerIndex, Vector2 fingerPos, int tapCount)
	{
		GameObject objectTap = ObjectUtils.PickObject(fingerPos);
		if (objectTap == null) 
		{
			LevelLoader.Instance.MainMenu();
		}
	}
}
