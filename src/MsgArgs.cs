/*
 * A key-value bag over a Hashtable: Add overwrites an existing key instead of throwing, and Get
 * returns null for a missing key.
 */
using System;
using System.Collections;

[Serializable]
public class MsgArgs {

	public Hashtable prop = new Hashtable();

	public void Add(object key, object value) {
		if(prop.ContainsKey(key)) {
			prop[key] = value;
			return;
		}
		prop.Add(key, value);
	}

	public object Get(object key) {
		if(prop.ContainsKey(key)) {
			return prop[key];
		}
		return null;
	}
	
}
