/*
 * Shows a web view inset to the main camera's viewport and turns messages sent from its page into
 * scene transitions.
 */
using UnityEngine;

public class ui_webviewTest : SceneBase
{
	public string Url;
	WebViewObject webViewObject;

	protected override bool onInit ()
	{
		root.disableAll ();

		var cam2d = Camera.main.GetComponent<cameraAspect2d> ();
		Rect cameraRect = cam2d.orgPixcelRect;

		Rect camRect = Camera.main.pixelRect;

		Debug.Log (Camera.main.pixelRect);


		// Margins are the gaps between the camera's original pixel rect and its current one; e.g.
		// original 1136x640 and current x 0, y 40, 1136x560 give left 0, right 0, top 40, bottom
		// 40.
		var left = (int)camRect.x;
		var right = (int)(cameraRect.width - (camRect.width + left));

		var top = (int)camRect.y;
		var bottom = (int)(cameraRect.height - (camRect.height + top));

		webViewObject = new GameObject ("WebViewObject").AddComponent<WebViewObject> ();
		webViewObject.transform.parent = transform;

		webViewObject.Init (message);

		webViewObject.SetMargins(left, bottom, right, top);
		webViewObject.SetVisibility(true);
		
		webViewObject.LoadHtml("<body width=\"100%\" height=\"100%\" style=\"background-color:black;\"></body>");
		webViewObject.LoadURL(Url);

		return base.onInit ();
	}

	void message(string msg)
	{
		Debug.Log(string.Format("CallFromJS[{0}]", msg));

		switch (msg)
		{
		case "close":
			fadeToBack ();
			break;
		default:
			if (!string.IsNullOrEmpty(msg)) {

				// "ui_summon#3" sets open_gacha_page to 3 and fades to that scene; a non-numeric
				// second part makes int.Parse throw.
				string[] msgs = msg.Split ('#');

				if (msgs [0] == "ui_summon" || msgs [0] == "ui_event_week_select" || msgs [0] == "ui_event_dialy_select") {

					string name = msgs[0];

					if(msgs.Length > 1) {
						ui_summon.open_gacha_page = int.Parse(msgs[1]);
					}

					fadeToEnd(name);
				}
			}
			break;
		}
	}
}
