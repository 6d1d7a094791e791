/*
 * An ArrayList of XML nodes with stack-style Push and Pop at its end.
 */
using System.Collections;

public class XMLNodeList : ArrayList {
	public XMLNodeList ()
	{
	}
	
	public XMLNode Pop() {
		XMLNode ret = (XMLNode)this[Count - 1];
		base.Remove(ret);
		return ret;
	}
	
	public int Push(XMLNode item) {
		base.Add(item);
		return Count;
	}
	
	
}
