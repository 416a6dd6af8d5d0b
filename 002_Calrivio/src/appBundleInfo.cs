using UnityEngine;

public class appBundleInfo {
	public static string bundleVersion {
		// Returns the text of the bundleVersion TextAsset, loaded from Resources on every access.
		get { return Resources.Load<TextAsset>("bundleVersion").text; }
	}
}
