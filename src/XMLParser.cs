using System.Xml;

/// <summary>
/// Reads XML into XMLNode trees: each element is an XMLNode in an XMLNodeList under its name,
/// attributes under "@name", its text under "_text". "a>0>b>1>@id" is the id of the second b.
/// </summary>
public class XMLParser {

	public XMLNode Parse(string content) {
		XmlDocument document = new XmlDocument();
		document.LoadXml(content);
		XMLNode root = new XMLNode();
		AddElement(root, document.DocumentElement);
		return root;
	}

	private void AddElement(XMLNode parent, XmlElement element) {
		XMLNode node = new XMLNode();
		foreach(XmlAttribute attribute in element.Attributes) {
			node["@" + attribute.Name] = attribute.Value;
		}
		string text = string.Empty;
		foreach(XmlNode child in element.ChildNodes) {
			if(child is XmlElement) {
				AddElement(node, (XmlElement)child);
			} else if(child is XmlText || child is XmlCDataSection) {
				text += child.Value;
			}
		}
		node["_text"] = text;
		XMLNodeList list = parent[element.Name] as XMLNodeList;
		if(list == null) {
			list = new XMLNodeList();
			parent[element.Name] = list;
		}
		list.Push(node);
	}
}
