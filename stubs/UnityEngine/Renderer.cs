// Stands in for UnityEngine's Renderer, LineRenderer, Animation and AnimationState; nothing is drawn.
using System.Collections;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class LineRenderer : Renderer
	{
		private Color mStartColor = Color.white;

		public void SetColors(Color start, Color end)
		{
			mStartColor = start;
		}
	}

	// Legacy animation. Its clips come with the art, and there is none, so it holds no states and
	// Play has nothing to play, as in Unity for an Animation without clips.
	public class Animation : Behaviour, IEnumerable
	{
		public IEnumerator GetEnumerator() { yield break; }

		public bool Play() { return false; }

		public void Stop() { }
	}

	public class AnimationState
	{
		public float time;
		public float length;
	}
}
