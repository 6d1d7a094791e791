// Stands in for UnityEngine's Application (the build's scenes from ProjectSettings/scenes.txt) and Resources (files in Resources/).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		private static string[] mScenes;
		private static int mLevel;
		private static string mLevelName;
		internal static int mPendingLevel = -1;
		private static AsyncOperation mPendingOperation;

		// One name a line, in build order.
		private static string[] Scenes {
			get {
				if (mScenes == null) {
					string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "scenes.txt");
					List<string> scenes = new List<string>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							if (line.Trim().Length > 0) scenes.Add(line.Trim());
						}
					}
					mScenes = scenes.ToArray();
				}
				return mScenes;
			}
		}

		public static int loadedLevel { get { return mLevel; } }

		public static string loadedLevelName { get { return mLevelName ?? (Scenes.Length > 0 ? Scenes[0] : ""); } }

		/// <summary>
		/// Here this is the program's base directory without a trailing separator, whereas Unity
		/// gives the Assets folder in the editor and the player's data folder in a build.
		/// </summary>
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		// At the end of the frame.
		public static void LoadLevel(int index) { LoadLevelAsync(index); }

		public static void LoadLevel(string name) { LoadLevelAsync(name); }

		public static AsyncOperation LoadLevelAsync(int index) { return Load(index, index.ToString()); }

		public static AsyncOperation LoadLevelAsync(string name) { return Load(Array.IndexOf(Scenes, name), name); }

		public static bool CanStreamedLevelBeLoaded(int index) { return index >= 0 && index < Scenes.Length; }

		public static bool CanStreamedLevelBeLoaded(string name) { return Array.IndexOf(Scenes, name) >= 0; }

		public static void Quit() { Engine.QuitRequested = true; }

		/// <summary>
		/// Unity opens the URL in the system browser; this stub only logs it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }

		private static AsyncOperation Load(int index, string level) {
			if (!CanStreamedLevelBeLoaded(index)) {
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			mPendingLevel = index;
			mPendingOperation = new AsyncOperation();
			return mPendingOperation;
		}

		// Destroys all but what DontDestroyOnLoad keeps, makes the new scene's Main Camera, then
		// sends OnLevelWasLoaded to the kept objects.
		internal static void LoadPending() {
			int level = mPendingLevel;
			mPendingLevel = -1;
			List<GameObject> kept = new List<GameObject>();
			foreach (GameObject go in Engine.mObjects.ToArray()) {
				if (go.mDestroyed || go.transform.mParent != null) continue;
				if (IsKept(go)) kept.Add(go); else Engine.Kill(go);
			}
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			mLevel = level;
			mLevelName = Scenes[level];
			mPendingOperation.isDone = true;
			foreach (GameObject go in kept) {
				if (go.mDestroyed) continue;
				foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>()) {
					if (!mb.mDestroyed) Engine.Send(mb, "OnLevelWasLoaded", level);
				}
			}
		}

		private static bool IsKept(GameObject go) {
			if (go.mKeep) return true;
			foreach (Transform child in go.transform.mChildren) {
				if (IsKept(child.mGameObject)) return true;
			}
			return false;
		}

		internal static void Reset() {
			mLevel = 0;
			mLevelName = null;
			mPendingLevel = -1;
			mPendingOperation = null;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> mCache = new Dictionary<string, Object>();

		// Resources/<path>.prefab, .xml, .wav or .physicmaterial; null where there is none.
		public static Object Load(string path) {
			Object o;
			if (mCache.TryGetValue(path, out o) && o != null) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".prefab")) {
				o = LoadPrefab(File.ReadAllLines(file + ".prefab"));
			} else if (File.Exists(file + ".xml")) {
				o = new TextAsset(name, File.ReadAllText(file + ".xml"));
			} else if (File.Exists(file + ".wav")) {
				o = AudioClip.FromFile(name, File.ReadAllBytes(file + ".wav"));
			} else if (File.Exists(file + ".physicmaterial")) {
				o = new PhysicMaterial(name);
			}
			mCache[path] = o;
			return o;
		}

		/// <summary>
		/// Unity frees assets that nothing references and completes over later frames. This stub
		/// frees nothing, keeps the Resources cache full and returns an operation that is already
		/// done.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() {
			AsyncOperation operation = new AsyncOperation();
			operation.isDone = true;
			return operation;
		}

		// One object a line, two spaces of indent a level of children: its name, then the type
		// names of its components. The tree is a template out of the scene.
		private static GameObject LoadPrefab(string[] lines) {
			List<Transform> parents = new List<Transform>();
			foreach (string line in lines) {
				string text = line.Trim();
				if (text.Length == 0 || text.StartsWith("#")) continue;
				string[] words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				GameObject go = new GameObject(words[0], true);
				for (int i = 1; i < words.Length; i++) go.AddComponent(words[i]);
				int depth = Math.Min((line.Length - line.TrimStart(' ').Length) / 2, parents.Count);
				if (parents.Count > 0) {
					depth = Math.Max(depth, 1);
					go.transform.mParent = parents[depth - 1];
					parents[depth - 1].mChildren.Add(go.transform);
					parents.RemoveRange(depth, parents.Count - depth);
				}
				parents.Add(go.transform);
			}
			return parents.Count > 0 ? parents[0].gameObject : null;
		}
	}
}
