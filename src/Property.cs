/*
 * MsgArgs with typed access: Get<T> casts the stored value, or gives default(T) for a missing key.
 */
using System;
using System.Collections;

[Serializable]
public class Property : MsgArgs {

	public Property() {

	}

	/// <summary>
	/// Reads arguments as key, value pairs and ignores an odd trailing key; unlike Add, a repeated
	/// key throws because Hashtable.Add is used.
	/// </summary>
	public Property(params object[] args) {
		for(int i = 0; i < args.Length - 1; i = i + 2) {
			prop.Add(args[i], args[i + 1]);
		}
	}

	public T Get<T>(object key) {
		if(prop.ContainsKey(key)) {
			return (T) prop[key];
		}
		return default(T);
	}

	public bool IsContainKey(object key) {
		if(prop.ContainsKey(key)) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Copies entries through Add, so keys already present are overwritten.
	/// </summary>
	public void AddAll(Property property) {
		foreach (DictionaryEntry entry in property.prop) {
			Add(entry.Key, entry.Value);
		}
	}
}
