using System.Globalization;
using UnityEngine;

public class Utils {

	public static bool IsEquals(float a, float b) {
		return IsFloatEquals(a, b);
	}

	public static bool IsFloatEquals(float a, float b) {
		return IsFloatEquals(a, b, 0.0001f);
	}

	public static bool IsFloatEquals(float a, float b, float epsilon) {
		return Mathf.Abs(a - b) < epsilon;
	}

	public static bool IsInsideCameraView(Vector3 position) {
		Vector3 view = Camera.main.WorldToViewportPoint(position);
		return view.x >= 0 && view.x <= 1 && view.y >= 0 && view.y <= 1;
	}

	/// <summary>
	/// Reads the sound table, &lt;sounds&gt;&lt;sound id="kick-ball" file="blank" sound="true"
	/// loop="false" threeD="false" maxDistance="500" volume="1"/&gt;...&lt;/sounds&gt;, into clip id -&gt;
	/// Property. "fullPath" is a Resources path ("sound/blank"), or with AM.external the file:// URL
	/// of the .wav file in the folder beside the data path. The clips themselves load on first play.
	/// </summary>
	public static Property LoadFileAMLazy(string path) {
		Property clips = new Property();
		XMLNode root = new XMLParser().Parse((Resources.Load(path) as TextAsset).text);
		foreach(XMLNode entry in root.GetNodeList("sounds>0>sound")) {
			Property clip = new Property();
			bool sound = "true".Equals(entry.GetValue("@sound"));
			string folder = sound ? "sound/" : "music/";
			if(AM.external) {
				folder = "file://" + Application.dataPath + "/../" + folder;
			}
			clip.Add("fullPath", folder + entry.GetValue("@file") + (AM.external ? ".wav" : string.Empty));
			clip.Add("sound", sound);
			clip.Add("threeD", "true".Equals(entry.GetValue("@threeD")));
			clip.Add("loop", entry.GetValue("@loop"));
			foreach(string key in new string[] { "maxDistance", "volume" }) {
				if(entry.GetValue("@" + key) != null) {
					clip.Add(key, float.Parse(entry.GetValue("@" + key), CultureInfo.InvariantCulture));
				}
			}
			clips.Add(entry.GetValue("@id"), clip);
		}
		return clips;
	}
}
