// Stands in for UnityEngine's Input, Touch, TouchPhase and KeyCode; the host sets the input of the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		private static List<KeyCode> mKeysDown = new List<KeyCode>();
		private static List<Touch> mTouches = new List<Touch>();

		// Set by the host; kept until it sets another.
		public static Vector3 mousePosition { get; set; }

		public static int touchCount { get { return mTouches.Count; } }

		public static bool GetKeyDown(KeyCode key) { return mKeysDown.Contains(key); }

		public static Touch GetTouch(int index) { return mTouches[index]; }

		// Host: the key goes down in the next frame.
		public static void SetKeyDown(KeyCode key) { mKeysDown.Add(key); }

		// Host: the touch is seen in the next frame.
		public static void AddTouch(Touch touch) { mTouches.Add(touch); }

		internal static void EndFrame()
		{
			mKeysDown.Clear();
			mTouches.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			mousePosition = Vector3.zero;
		}
	}

	public struct Touch
	{
		// Host: a touch at a screen position.
		public Touch(Vector2 position, TouchPhase phase)
		{
			this.position = position;
			this.phase = phase;
		}

		public Vector2 position { get; private set; }
		public TouchPhase phase { get; private set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { Escape = 27, Home = 278 }
}
