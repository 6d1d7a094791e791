// Stands in for UnityEngine's GameObject.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal bool mActive = true;
		// A prefab loaded by Resources: a template out of the scene.
		internal bool mPrefab;
		// Active in hierarchy and woken.
		internal bool mRunning;
		internal bool mKeep;
		private Transform mTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, false) {
		}

		internal GameObject(string name, bool prefab) {
			this.name = name;
			mPrefab = prefab;
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			if (!prefab) {
				Engine.mObjects.Add(this);
				mRunning = true;
			}
		}

		public Transform transform { get { return mTransform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		// This object's own flag; it runs only while its parents are active too.
		public bool active {
			get { return mActive; }
			set {
				mActive = value;
				Refresh();
			}
		}

		internal bool ActiveInHierarchy {
			get { return mActive && !mPrefab && !mDying && !mDestroyed && (mTransform.mParent == null || mTransform.mParent.mGameObject.ActiveInHierarchy); }
		}

		public void SetActiveRecursively(bool state) {
			SetActiveTree(state);
			Refresh();
		}

		private void SetActiveTree(bool state) {
			mActive = state;
			foreach (Transform child in mTransform.mChildren) child.mGameObject.SetActiveTree(state);
		}

		// Wakes or puts to sleep this tree's objects whose activity in hierarchy has changed.
		internal void Refresh() {
			bool run = ActiveInHierarchy;
			if (run != mRunning) {
				mRunning = run;
				foreach (Component c in mComponents.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.mDestroyed || mRunning != run) continue;
					if (run) {
						mb.Wake();
					} else {
						mb.Sleep();
						Engine.StopCoroutines(mb);
					}
				}
			}
			foreach (Transform child in mTransform.mChildren.ToArray()) child.mGameObject.Refresh();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		// Any type of that name in the game's assembly, global or in UnityEngine.
		public Component AddComponent(string className) {
			Type type = typeof(GameObject).Assembly.GetType(className) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + className);
			if (type == null || !type.IsSubclassOf(typeof(Component)) || type.IsAbstract) {
				Debug.LogError("AddComponent asking for invalid class name '" + className + "'");
				return null;
			}
			return AddComponent(type);
		}

		internal Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mPrefab) {
				Engine.mBehaviours.Add(mb);
				if (mRunning) mb.Wake();
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in mComponents) {
				if (c is T) return (T)c;
			}
			return null;
		}

		public Component GetComponent(string type) {
			foreach (Component c in mComponents) {
				if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			}
			return null;
		}

		public T[] GetComponents<T>() where T : Component {
			List<T> list = new List<T>();
			foreach (Component c in mComponents) {
				if (c is T) list.Add((T)c);
			}
			return list.ToArray();
		}

		// Of this object and its descendants that are active in hierarchy.
		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> list = new List<T>();
			AddComponentsInChildren(list);
			return list.ToArray();
		}

		private void AddComponentsInChildren<T>(List<T> list) where T : Component {
			if (!ActiveInHierarchy) return;
			list.AddRange(GetComponents<T>());
			foreach (Transform child in mTransform.mChildren) child.mGameObject.AddComponentsInChildren(list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		// To every MonoBehaviour of the object, enabled or not.
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			if (!ActiveInHierarchy) return;
			bool received = false;
			foreach (Component c in mComponents.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.mDestroyed && Engine.Send(mb, methodName, value)) received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// A name, or a path of names; a leading "/" starts from a root. Active objects only.
		public static GameObject Find(string name) {
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in Engine.mObjects) {
				if (go.name != parts[0] || fromRoot && go.mTransform.mParent != null) continue;
				Transform t = parts.Length == 1 ? go.mTransform : go.mTransform.Find(parts[1]);
				if (t != null && t.mGameObject.ActiveInHierarchy) return t.mGameObject;
			}
			return null;
		}

		// Builds a not yet woken copy of the tree with fresh components; map takes each original
		// to its copy.
		internal static GameObject Clone(GameObject original, Dictionary<Object, Object> map) {
			GameObject go = new GameObject(original.name);
			go.mRunning = false;
			go.mActive = original.mActive;
			go.tag = original.tag;
			go.layer = original.layer;
			map[original] = go;
			Transform t = original.mTransform;
			go.mTransform.mLocalPosition = t.mLocalPosition;
			go.mTransform.mLocalEuler = t.mLocalEuler;
			go.mTransform.mLocalScale = t.mLocalScale;
			map[t] = go.mTransform;
			foreach (Component c in original.mComponents) {
				if (c is Transform) continue;
				Component copy = go.AddComponent(c.GetType());
				map[c] = copy;
				if (c is Behaviour) ((Behaviour)copy).mEnabled = ((Behaviour)c).mEnabled;
			}
			foreach (Transform child in t.mChildren) {
				GameObject childCopy = Clone(child.mGameObject, map);
				childCopy.mTransform.mParent = go.mTransform;
				go.mTransform.mChildren.Add(childCopy.mTransform);
			}
			return go;
		}

		// Copies what Unity would copy: values, strings and engine objects (those within the
		// cloned tree taken to their copies), and public or [SerializeField] arrays, lists and
		// other references; other private state keeps the fresh component's.
		internal static void CopyFields(Component original, Component copy, Dictionary<Object, Object> map) {
			for (Type t = original.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					Type ft = f.FieldType;
					bool plain = ft.IsValueType || ft == typeof(string) || typeof(Object).IsAssignableFrom(ft);
					bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
					if (!plain && (!serialized || typeof(Delegate).IsAssignableFrom(ft) || typeof(IDictionary).IsAssignableFrom(ft))) continue;
					object v = f.GetValue(original);
					if (v is Object && map.ContainsKey((Object)v)) {
						v = map[(Object)v];
					} else if (v is Array) {
						v = ((Array)v).Clone();
					} else if (v is IList && v.GetType().IsGenericType) {
						v = Activator.CreateInstance(v.GetType(), v);
					}
					f.SetValue(copy, v);
				}
			}
		}
	}
}
