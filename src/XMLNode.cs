/*
 * An XML node stored as a Hashtable, read by '>'-separated paths in which names index node keys
 * and numbers pick items from node lists; the typed getters return null on a type mismatch.
 */
using System;
using System.Collections;

public class XMLNode : Hashtable {	
	//constructor
	public XMLNode ()
	{
	}
	
	public XMLNodeList GetNodeList(string path) {
		return GetObject(path) as XMLNodeList;

	}
	
	public XMLNode GetNode(string path) {
		return GetObject(path) as XMLNode;

	}
	
	public string GetValue(string path) {
		return GetObject(path) as string;

	}
	
	/// <summary>
	/// For "a&gt;0&gt;b", "a" yields a list, "0" picks its first node and "b" returns that node's
	/// value; any non-list value returns at once, and a path ending on a list name or an index
	/// returns that list or node.
	/// </summary>
	private Object GetObject(string path) {
		string[] pathNodes = path.Split('>');
		XMLNode track = this;
		XMLNodeList nodeList = null;
		
		bool useNodeList = false;
		Object ret = new Object();
		for (int i = 0; i < pathNodes.Length; i++) {
			if (useNodeList) {
				track = (XMLNode)nodeList[int.Parse(pathNodes[i])];
				ret = track;
				useNodeList = false;
			} else {
				ret = track[pathNodes[i]];
				if (ret is ArrayList) {
					nodeList = (XMLNodeList)ret;
					useNodeList = true;
				} else {
					return ret ;
				}
			}
		}
		
		if (useNodeList) {
			return nodeList;
		} else {
			return track;
		}
	}
}
