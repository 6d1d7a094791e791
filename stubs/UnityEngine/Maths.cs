// Stands in for UnityEngine's Quaternion, Color, Mathf, Random and Space.
using System;

namespace UnityEngine
{
	// Holds the Euler angles it was made from, in [0, 360).
	public struct Quaternion
	{
		/// <summary>
		/// Unity's Quaternion stores x, y, z and w and works out eulerAngles from them, possibly as
		/// other equivalent angles; this stub gives back the wrapped input.
		/// </summary>
		private Vector3 mEuler;

		public static Quaternion identity { get { return new Quaternion(); } }

		public Vector3 eulerAngles { get { return mEuler; } }

		public static Quaternion Euler(Vector3 euler)
		{
			Quaternion q = new Quaternion();
			q.mEuler = new Vector3(Wrap(euler.x), Wrap(euler.y), Wrap(euler.z));
			return q;
		}

		private static float Wrap(float a)
		{
			a %= 360;
			return a < 0 ? a + 360 : a;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1) { }

		public static Color red { get { return new Color(1, 0, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }

		public static Color Lerp(Color a, Color b, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
	}

	public static class Random
	{
		private static System.Random mRandom = new System.Random();

		// Excludes max, as Unity's int Range does.
		public static int Range(int min, int max) { return max <= min ? min : mRandom.Next(min, max); }
		/// <summary>
		/// Never returns max, unlike Unity's float Range, which can.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)mRandom.NextDouble() * (max - min); }
	}

	public enum Space { World, Self }
}
