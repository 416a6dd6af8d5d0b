/*
 * Passes text to, and reads text from, the static SetString and GetString methods of an Android
 * Java plugin class, creating a new class handle on each call.
 */
using UnityEngine;

public class appClipboard {
	private const string ClipboardClassName = "com.cyridex.potplugin2.Clipboard";
	
	public static void set(string text) {
		AndroidJavaClass jc = new AndroidJavaClass (ClipboardClassName);
		jc.CallStatic("SetString", text);
	}
	
	public static string get() {
		AndroidJavaClass jc = new AndroidJavaClass (ClipboardClassName);
		return jc.CallStatic<string>("GetString");
	}
}
