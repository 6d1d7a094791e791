// Stands in for UnityEngine's PlayerPrefs: keys kept in PlayerPrefs.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> mKeys;

		private static string FilePath { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"); } }

		public static int GetInt(string key) { object v = Get(key); return v is int ? (int)v : 0; }
		public static string GetString(string key) { return Get(key) as string ?? ""; }
		public static bool HasKey(string key) { return Get(key) != null; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static void DeleteAll()
		{
			mKeys = new Dictionary<string, object>();
			File.Delete(FilePath);
		}

		private static object Get(string key)
		{
			object value;
			return Keys().TryGetValue(key, out value) ? value : null;
		}

		// Each line: "i" or "s", the key and the value, escaped as URI data.
		private static void Set(string key, object value)
		{
			Keys()[key] = value;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, object> p in mKeys)
				lines.Add((p.Value is int ? "i " : "s ") + Uri.EscapeDataString(p.Key) + " " + Uri.EscapeDataString(p.Value.ToString()));
			// Writes the file on every set, whereas Unity writes to disk on quit or on
			// PlayerPrefs.Save.
			File.WriteAllLines(FilePath, lines);
		}

		private static Dictionary<string, object> Keys()
		{
			if(mKeys != null) return mKeys;
			mKeys = new Dictionary<string, object>();
			if(File.Exists(FilePath)) {
				foreach(string line in File.ReadAllLines(FilePath)) {
					string[] f = line.Split(' ');
					if(f.Length != 3) continue;
					string value = Uri.UnescapeDataString(f[2]);
					mKeys[Uri.UnescapeDataString(f[1])] = f[0] == "i" ? (object)int.Parse(value) : value;
				}
			}
			return mKeys;
		}
	}
}
