/*
 * Wraps an Android Java web view plugin object for a Unity GameObject. Init must run first,
 * because it stores the message callback and creates the Java object, and most methods return
 * early, or return false, while that object is still null. LoadURL, LoadHtml, SetMargins,
 * SetVisibility and goBack forward their arguments to the Java method of the same name. OnDestroy
 * calls Destroy on the Java object when the component is destroyed. CallFromJS passes an incoming
 * string on to the stored callback.
 */
using UnityEngine;
using System;


public class WebViewObject : MonoBehaviour {
    private System.Action<string> callback;
    private System.Action<int> error;

	private AndroidJavaObject webView;
	
    private Vector2 offset;

    public void Init(
        System.Action<string> cb=null
        )
    {
        callback = cb;

        offset = new Vector2(0, 0);

		webView = new AndroidJavaObject("com.cyridex.potplugin2.WebViewPlugin");
		// Passes this GameObject's name, so the plugin is tied to this particular object.
		webView.Call("Init", name);
    }

    void OnDestroy()
    {
		if (webView == null) {
        	return;
		}
		webView.Call("Destroy");
    }

    public void SetOrigin(float left, float top)
    {
		if (webView == null) {
        	return;
		}
        offset = new Vector2(left, top);
    }

    public void SetRect(float left, float top, float width, float height)
    {
		if (webView == null) {
        	return;
		}
        offset = new Vector2(left, top);
    }

    public void SetMargins(int left, int top, int right, int bottom)
    {
		if (webView == null) {
        	return;
		}
        offset = new Vector2(left, top);
		webView.Call("SetMargins", left, top, right, bottom);
    }

    public void SetVisibility(bool v)
    {
		if (webView == null) {
        	return;
		}
		webView.Call("SetVisibility", v);
    }

    public void LoadHtml(string html)
    {
		if (webView == null) {
        	return;
		}
		webView.Call("LoadHtml", html);
    }

    public void LoadURL(string url)
    {
		if (webView == null) {
        	return;
		}
		webView.Call("LoadURL", url);
    }

    public bool canGoBack() {
		if (webView == null) {
        	return false;
		}
		return false;
    }

    public bool canGoForward() {
		if (webView == null) {
        	return false;
		}
		return false;
    }

    public void goBack() {
		if (webView == null) {
        	return;
		}
		webView.Call("goBack");
    }

    public void goForward() {
		if (webView == null) {
        	return;
		}
    }

    public void EvaluateJS(string js)
    {
		if (webView == null) {
        	return;
		}
		// Runs script by loading it as a javascript: URL, so "f()" becomes "javascript:f()".
		webView.Call("LoadURL", "javascript:"+js);
    }

    public void CallFromJS(string message)
    {
        if (callback != null) callback(message);
    }

    public void CallError(int message)
    {
        if (error != null) error(message);
    }

    public static void removeAllCachedResponses()
    {
      AndroidJavaClass jc = new AndroidJavaClass("com.cyridex.potplugin2.WebViewPlugin");
      jc.CallStatic("removeAllCachedResponses");
    }


}
