// Stands in for FingerGestures (its global drag and tap events, raised by host calls) and its TBFingerUp component.
using System;
using UnityEngine;

public class FingerGestures {
	public static event Action<Vector2, Vector2> OnDragBegin;
	public static event Action<Vector2, Vector2> OnDragMove;
	public static event Action<int, Vector2, int> OnFingerTap;

	// Host call: a finger goes down at start and is dragged to end.
	public static void Drag(Vector2 start, Vector2 end) {
		if (OnDragBegin != null)
			OnDragBegin(start, start);
		if (OnDragMove != null)
			OnDragMove(end, end - start);
	}

	// Host call: one tap of the first finger.
	public static void Tap(Vector2 position) {
		if (OnFingerTap != null)
			OnFingerTap(0, position, 1);
	}
}

public class TBFingerUp : MonoBehaviour {
}
