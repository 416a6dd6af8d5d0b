/*
 * Shows a web page in an embedded web view placed over this object's 2D collider. showUrl joins a
 * base URL and a path, then asks ui_root to fade to this scene. onInit turns the collider's screen
 * rectangle into margins, creates the WebViewObject as a child, and loads the stored address.
 * Messages from the page's script go to message, which either leaves the scene or moves to a named
 * scene.
 */
using UnityEngine;
using System;
using pot;
using hashString = System.Collections.Generic.Dictionary<string, string>;
using System.Collections.Generic;
using Kayac;

public class ui_webview : SceneBase {
	public static string __show_url = "http://app-dev.example/web/menu/info2";
	public static void showUrl(string url) {
		__show_url = pot.Env.wevBaseUrl + "/" + url;
		ui_root.instance.fadeToEnd("ui_webview", true );
	}

    [SerializeField]
    Control backButton;

	public string Url;
	WebViewObject webViewObject;

	protected override bool onInit() {
		root.disableAll();

		cameraAspect2d ca = Camera.main.GetComponent<cameraAspect2d>();
		Rect r = Camera.main.GetComponent<cameraAspect2d>().orgPixcelRect;
		Rect back = Camera.main.pixelRect;

		Debug.Log(Camera.main.pixelRect );

		back = ca.BoundsToScreen(GetComponent<Collider2D>().bounds);
		Debug.Log(back );

        backButton.onTapedEvent = (sender, id, status) => {
            fadeToBack();
        };

		// Each margin is the gap between a screen edge and the collider's rectangle. On a screen
		// 1136 wide, with back.x at 100 and back.width at 900, left is 100 and right is 136.
		int left   = (int)back.x;
		int right  = (int)(r.width - (back.width+left));
		int top    = (int)(back.y);
		int bottom = (int)(r.height - (back.height + top));

		webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
		webViewObject.transform.parent = transform;

		webViewObject.Init(message);

		webViewObject.SetMargins(left, bottom, right, top);
		webViewObject.SetVisibility(true);

		//load a simple html for javascript and plugin testing.
		//without this line, your default browser might be opened instead loading the url
		webViewObject.LoadHtml("<body width=\"100%\" height=\"100%\" style=\"background-color:black;\"></body>");
		webViewObject.LoadURL(__show_url);

		root.bodyFader.fadeIn();

		return base.onInit();
	}


	private void message( string msg ){
		Debug.Log( string.Format("CallFromJS[{0}]", msg) );

		switch( msg ){
		case "close":
			fadeToBack();
			break;
		default:
			if( !string.IsNullOrEmpty(msg) ){
				// A message such as "ui_summon#2" splits into a scene name and a page number, and
				// the number is stored with int.Parse. Only the three names listed cause a scene
				// change.
				string[] w =  msg.Split( '#' );

				if( w[0] == "ui_summon" || w[0] == "ui_event_week_select" || w[0] == "ui_event_dialy_select" ){
					string _n  = w[0];
					if( w.Length > 1 ) {
						ui_summon.open_gacha_page = int.Parse( w[1] );
					}
					fadeToEnd( _n );
				}
			}
			break;
		}
	}
}
