/*
 * Checks three data helpers. Property is a key-value bag whose merge overwrites keys. The XML
 * parser looks values up by path. Listener sends a message to its registered objects but not to
 * its own.
 */
using UnityEngine;
using Xunit;

public class DataTests {
	/// <summary>
	/// Talker exposes the two rise calls, one with no argument and one with a Property. Each Rise
	/// should therefore add 2 to a listener's count.
	/// </summary>
	class Talker : Listener {
		public void Rise(string method) {
			RiseOtherObjects(method);
			RiseOtherObjects(method, new Property());
		}
	}

	class Heard : MonoBehaviour {
		public int count;

		void Hi(Property p) { count++; }
	}

	[Fact]
	public void PropertyAndXml() {
		Scene.Reset();
		Property p = new Property("a", 1, "b", "x");
		// Merging overwrites "b" from "x" to "y" and adds "c". A key that is absent reads back as
		// null.
		p.AddAll(new Property("b", "y", "c", 2f));
		Assert.Equal(1, p.Get<int>("a"));
		Assert.Equal("y", p.Get<string>("b"));
		Assert.Equal(2f, p.Get<float>("c"));
		Assert.Null(p.Get<string>("z"));
		Assert.True(p.IsContainKey("c"));
		Assert.False(p.IsContainKey("z"));
		XMLNode root = new XMLParser().Parse("<a id=\"r\"><b id=\"1\">t</b><b id=\"2\"/></a>");
		// A path is an element name and an index per level, ending in @attribute or _text. A
		// missing element gives null.
		Assert.Equal("r", root.GetValue("a>0>@id"));
		Assert.Equal("t", root.GetValue("a>0>b>0>_text"));
		Assert.Null(root.GetValue("a>0>c>0>@id"));
	}

	[Fact]
	public void ListenerRisesOthersOnly() {
		Scene.Reset();
		GameObject self = new GameObject("self");
		Talker talker = self.AddComponent<Talker>();
		Heard selfHeard = self.AddComponent<Heard>();
		GameObject other = new GameObject("other");
		Heard otherHeard = other.AddComponent<Heard>();
		talker.AddListener("Hi", other);
		talker.Rise("Hi");
		Assert.Equal(2, otherHeard.count);
		// After the talker's own object is registered, the second Rise is expected to leave both
		// counts unchanged: self stays 0 and other stays 2.
		talker.AddListener("Hi", self);
		talker.Rise("Hi");
		Assert.Equal(0, selfHeard.count);
		Assert.Equal(2, otherHeard.count);
	}
}
