// Stands in for UnityEngine's Object, Component, Behaviour, SendMessageOptions and SerializeField.
using System;

namespace UnityEngine
{
	public class Object
	{
		private string mName = "";
		internal bool mDestroyed;
		internal bool mDying;

		public virtual string name {
			get { return mName; }
			set { mName = value; }
		}

		// A destroyed object equals null and is false, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool aNull = (object)a == null || a.mDestroyed;
			bool bNull = (object)b == null || b.mDestroyed;
			return aNull || bNull ? aNull && bNull : (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		/// <summary>
		/// Reference equality only, so a destroyed object does not Equals(null), unlike Unity,
		/// whose Equals compares as == does.
		/// </summary>
		public override bool Equals(object o) { return base.Equals(o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// At the end of the frame.
		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t) {
			if (obj != null) Engine.mDestroyQueue.Add(new Engine.Timed(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj) { Engine.Kill(obj); }

		// Keeps the whole root of the object through level loads.
		public static void DontDestroyOnLoad(Object obj) {
			Component c = obj as Component;
			GameObject go = c != null ? c.gameObject : obj as GameObject;
			if (go != null) go.mKeep = true;
		}

		public static Object Instantiate(Object original) {
			GameObject go = original as GameObject;
			Component c = original as Component;
			if (go == null && c == null) return (Object)original.MemberwiseClone();
			Transform t = (go ?? c.gameObject).transform;
			return Instantiate(original, t.position, t.rotation);
		}

		// Clones the tree of a GameObject (or of a component's object, giving back the clone's
		// component), places it, then wakes it.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Component c = original as Component;
			GameObject go = c != null ? c.gameObject : (GameObject)original;
			var map = new System.Collections.Generic.Dictionary<Object, Object>();
			GameObject clone = GameObject.Clone(go, map);
			clone.name = go.name + "(Clone)";
			foreach (var pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) GameObject.CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.Refresh();
			return c != null ? map[c] : clone;
		}
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public Rigidbody rigidbody { get { return mGameObject.rigidbody; } }
		public Collider collider { get { return mGameObject.collider; } }
		public Renderer renderer { get { return mGameObject.renderer; } }
		public AudioSource audio { get { return mGameObject.audio; } }
		public Animation animation { get { return mGameObject.animation; } }

		/// <summary>
		/// Setting it falls to Object's setter and leaves the object's name unchanged, unlike
		/// Unity, where setting a component's name renames its GameObject.
		/// </summary>
		public override string name {
			get { return mGameObject.name; }
		}

		public T GetComponent<T>() where T : Component { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }
		public T[] GetComponents<T>() where T : Component { return mGameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return mGameObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { mGameObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled {
			get { return mEnabled; }
			set {
				if (mEnabled == value) return;
				mEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mGameObject.mRunning) {
					if (value) mb.Wake(); else mb.Sleep();
				}
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
