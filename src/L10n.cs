using UnityEngine;

public class L10n {

	private static Property property = null;

	public static string Get(object key) {
		return string.Empty;
	}
	
}
