// Stands in for the Unity player's frame loop (the host class Engine, not Unity's), and for UnityEngine's Time and Debug.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> mObjects = new List<GameObject>();
		internal static List<MonoBehaviour> mBehaviours = new List<MonoBehaviour>();
		internal static List<Timed> mDestroyQueue = new List<Timed>();
		internal static List<Timed> mInvokes = new List<Timed>();
		internal static List<Coroutine> mCoroutines = new List<Coroutine>();
		internal static int mFrame;
		private static double mTime;
		private static Dictionary<(Type, string), MethodInfo[]> mMethods = new Dictionary<(Type, string), MethodInfo[]>();

		// Every line that Debug wrote.
		public static List<string> Log = new List<string>();

		// Set by Application.Quit; Run stops.
		public static bool QuitRequested;

		// Every live GameObject of the scene, active or not.
		internal static IEnumerable<GameObject> Objects { get { return mObjects; } }

		// A Destroy or an Invoke due at mTime.
		internal class Timed
		{
			internal Object mObject;
			internal float mTime;
			internal string mName;
			internal float mRepeat;

			internal Timed(Object obj, float time, string name = null, float repeat = 0) {
				mObject = obj;
				mTime = time;
				mName = name;
				mRepeat = repeat;
			}
		}

		// One frame.
		public static void Step(float deltaTime) {
			mFrame++;
			mTime += deltaTime;
			Time.time = (float)mTime;
			Time.deltaTime = deltaTime;
			foreach (MonoBehaviour mb in mBehaviours.ToArray()) {
				if (mb.mEnableCalled && !mb.mStarted) {
					mb.mStarted = true;
					Call(mb, "Start");
				}
			}
			Time.deltaTime = Time.fixedDeltaTime;
			Update("FixedUpdate");
			RunCoroutines(true);
			Time.deltaTime = deltaTime;
			Update("Update");
			foreach (Timed t in mInvokes.ToArray()) {
				if (t.mTime > Time.time || !mInvokes.Contains(t)) continue;
				if (t.mRepeat > 0) t.mTime += t.mRepeat; else mInvokes.Remove(t);
				if (!Call((MonoBehaviour)t.mObject, t.mName)) {
					Debug.LogError("Trying to Invoke method: " + t.mObject.GetType().Name + "." + t.mName + " couldn't be called.");
				}
			}
			RunCoroutines(false);
			Update("LateUpdate");
			List<Timed> due = mDestroyQueue.FindAll(t => t.mTime <= Time.time);
			mDestroyQueue.RemoveAll(t => t.mTime <= Time.time);
			foreach (Timed t in due) Kill(t.mObject);
			if (Application.mPendingLevel >= 0) Application.LoadPending();
			Input.EndFrame();
		}

		// Frames of 0.02 s until that much time has passed or the game quits.
		public static void Run(float seconds) {
			for (double t = 0; t < seconds - 1e-6 && !QuitRequested; t += 0.02) Step(0.02f);
		}

		// An empty scene: every object destroyed, time, invokes, coroutines, level, quit, input,
		// saved keys and the log cleared.
		public static void Reset() {
			foreach (GameObject go in mObjects.ToArray()) {
				if (go.transform.mParent == null) Kill(go);
			}
			// Those made while the others went.
			foreach (GameObject go in mObjects) {
				go.mDestroyed = true;
				foreach (Component c in go.mComponents) c.mDestroyed = true;
			}
			mObjects.Clear();
			mBehaviours.Clear();
			mDestroyQueue.Clear();
			mInvokes.Clear();
			mCoroutines.Clear();
			mFrame = 0;
			mTime = 0;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.fixedDeltaTime = 0.02f;
			QuitRequested = false;
			Application.Reset();
			Resources.mCache.Clear();
			Input.Clear();
			PlayerPrefs.DeleteAll();
			AudioListener.volume = 1;
			Log.Clear();
		}

		internal static void Write(string line) {
			Console.WriteLine(line);
			Log.Add(line);
		}

		private static void Update(string method) {
			foreach (MonoBehaviour mb in mBehaviours.ToArray()) {
				if (mb.mStarted && mb.mEnableCalled) Call(mb, method);
			}
		}

		private static void RunCoroutines(bool fixedStep) {
			foreach (Coroutine co in mCoroutines.ToArray()) {
				if (!co.mDone && co.Ready(fixedStep)) co.Next();
			}
			mCoroutines.RemoveAll(co => co.mDone);
		}

		internal static void StopCoroutines(MonoBehaviour mb) {
			foreach (Coroutine co in mCoroutines) {
				if (co.mOwner == mb) co.mDone = true;
			}
			mCoroutines.RemoveAll(co => co.mDone);
		}

		// Destroys now: OnDisable, then OnDestroy of those that woke.
		internal static void Kill(Object obj) {
			if (obj == null || obj.mDying) return;
			GameObject go = obj as GameObject;
			Component c = obj as Component;
			if (c is Transform) {
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			if (go != null) AddTree(go, tree);
			List<Component> components = new List<Component>();
			foreach (GameObject g in tree) {
				g.mDying = true;
				g.mRunning = false;
				components.AddRange(g.mComponents);
			}
			if (c != null) components.Add(c);
			foreach (Component each in components) {
				each.mDying = true;
				MonoBehaviour mb = each as MonoBehaviour;
				if (mb == null) continue;
				mb.Sleep();
				StopCoroutines(mb);
			}
			foreach (Component each in components) {
				MonoBehaviour mb = each as MonoBehaviour;
				if (mb != null && mb.mAwoken) Call(mb, "OnDestroy");
			}
			if (go != null && go.transform.mParent != null) go.transform.mParent.mChildren.Remove(go.transform);
			if (c != null) c.mGameObject.mComponents.Remove(c);
			foreach (GameObject g in tree) g.mDestroyed = true;
			foreach (Component each in components) each.mDestroyed = true;
			obj.mDestroyed = true;
			mObjects.RemoveAll(g => g.mDestroyed);
			mBehaviours.RemoveAll(mb => mb.mDestroyed);
			mInvokes.RemoveAll(t => t.mObject.mDestroyed);
		}

		private static void AddTree(GameObject go, List<GameObject> tree) {
			tree.Add(go);
			foreach (Transform child in go.transform.mChildren) AddTree(child.mGameObject, tree);
		}

		// The behaviour's parameterless method of that name, found on its type and bases, public or not.
		internal static bool Call(MonoBehaviour mb, string name) {
			MethodInfo m = Methods(mb.GetType(), name)[0];
			if (m != null) Invoke(mb, m, null);
			return m != null;
		}

		// As SendMessage does: a one-parameter method gets value, a parameterless one nothing.
		internal static bool Send(MonoBehaviour mb, string name, object value) {
			MethodInfo[] ms = Methods(mb.GetType(), name);
			MethodInfo m = ms[0] == null || value != null && ms[1] != null ? ms[1] : ms[0];
			if (m != null) Invoke(mb, m, m == ms[1] ? new object[] { value } : null);
			return m != null;
		}

		// A script's exception is logged and the frame goes on, as in Unity.
		private static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args) {
			try {
				m.Invoke(mb, args);
			} catch (TargetInvocationException e) {
				Debug.LogError(e.InnerException.ToString());
			} catch (ArgumentException e) {
				Debug.LogError(e.ToString());
			}
		}

		// Of the methods of that name, the parameterless one and the one-parameter one.
		private static MethodInfo[] Methods(Type type, string name) {
			MethodInfo[] ms;
			if (mMethods.TryGetValue((type, name), out ms)) return ms;
			ms = new MethodInfo[2];
			for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					int n = m.GetParameters().Length;
					if (m.Name == name && n < 2 && ms[n] == null && !m.ContainsGenericParameters) ms[n] = m;
				}
			}
			mMethods[(type, name)] = ms;
			return ms;
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Write(message == null ? "Null" : message.ToString()); }

		public static void LogError(object message) { Engine.Write("Error: " + (message == null ? "Null" : message.ToString())); }
	}
}
