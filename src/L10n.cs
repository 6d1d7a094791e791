using UnityEngine;

public class L10n {

	private static Property property = null;

	/// <summary>
	/// The texts come from "xml/l10n", &lt;texts&gt;&lt;text id="magic-1-1"&gt;...&lt;/text&gt;&lt;/texts&gt;, read on
	/// first use. An unknown key gives an empty string.
	/// </summary>
	public static string Get(object key) {
		if(property == null) {
			property = new Property();
			// xml/l10n must exist as a TextAsset under Resources. It is parsed once and then
			// cached in property.
			XMLNode root = new XMLParser().Parse((Resources.Load("xml/l10n") as TextAsset).text);
			foreach(XMLNode text in root.GetNodeList("texts>0>text")) {
				property.Add(text.GetValue("@id"), text.GetValue("_text"));
			}
		}
		string value = property.Get<string>(key);
		return value == null ? string.Empty : value;
	}
	
}
