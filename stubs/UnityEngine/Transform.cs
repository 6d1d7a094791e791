// Stands in for UnityEngine's Transform: positions add up the parents' positions, rotations turn about z.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		internal Vector3 mLocalPosition;
		internal Vector3 mLocalEuler;
		internal Vector3 mLocalScale = Vector3.one;

		internal Transform() {
		}

		// Keeps the world position and rotation.
		public Transform parent {
			get { return mParent; }
			set {
				if (value == mParent) return;
				Vector3 p = position;
				Vector3 e = eulerAngles;
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
				position = p;
				eulerAngles = e;
				mGameObject.Refresh();
			}
		}

		public int childCount { get { return mChildren.Count; } }

		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		public Vector3 position {
			// World position here is the parent's position plus the local one, so a parent's
			// rotation and scale never move a child, unlike Unity, which applies both.
			get { return mParent == null ? mLocalPosition : mParent.position + mLocalPosition; }
			set { mLocalPosition = mParent == null ? value : value - mParent.position; }
		}

		public Vector3 localPosition {
			get { return mLocalPosition; }
			set { mLocalPosition = value; }
		}

		public Vector3 localScale {
			get { return mLocalScale; }
			set { mLocalScale = value; }
		}

		// In [0, 360), as Unity gives them.
		public Vector3 localEulerAngles {
			get { return Quaternion.Euler(mLocalEuler).eulerAngles; }
			set { mLocalEuler = value; }
		}

		public Vector3 eulerAngles {
			// Euler angles are added axis by axis to the parent's, where Unity composes the two
			// rotations.
			get { return Quaternion.Euler(mParent == null ? mLocalEuler : mParent.eulerAngles + mLocalEuler).eulerAngles; }
			set { mLocalEuler = mParent == null ? value : value - mParent.eulerAngles; }
		}

		public Quaternion rotation {
			get { return Quaternion.Euler(eulerAngles); }
			set { eulerAngles = value.eulerAngles; }
		}

		public Vector3 right { get { return Turn(Vector3.right); } }
		public Vector3 up { get { return Turn(Vector3.up); } }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }

		public void Translate(Vector3 translation, Space relativeTo) {
			position += relativeTo == Space.Self ? Turn(translation) : translation;
		}

		// A relative path of names, inactive children too.
		public Transform Find(string name) {
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform found = null;
				foreach (Transform child in t.mChildren) {
					if (child.name == part) {
						found = child;
						break;
					}
				}
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		/// <summary>
		/// Turns only about z, so right, up and Space.Self translation ignore x and y rotation,
		/// unlike Unity.
		/// </summary>
		private Vector3 Turn(Vector3 v) {
			double a = eulerAngles.z * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
		}
	}
}
