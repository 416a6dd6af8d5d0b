/*
 * Main menu scene. onInit sets the telop and BGM, creates five false flags and routes every button
 * tap to buttonSelect_onTaped. That handler maps the button id to a scene fade or a webview
 * dialog. onUpdate destroys the webview once it ends. Each call to test() uses up one flag and
 * moves the first button; the call after all five are used fades to debug_menu.
 */
using System.Collections.Generic;
using UnityEngine;
using pot;


public class ui_menu : ui_template
{
	[SerializeField]
	private GameObject webviewDialog;
	
	[SerializeField]
	private Control[] buttons;

	private webview webviewObj;

	private List<bool> flag = new List<bool>();


	protected override bool onInit()
	{
		root.telopBar.Text = MstData.LibraryTelopData.GetTelopData(MstLibraryTelopData.SecenKind.Menu).Sentence;
		SceneBase.BGM("09_Select");
		// Five flags means test() moves the button five times before it reaches debug_menu.
		for (int x = 0; x < 5; x++) {
			flag.Add(false);
		}

		// The loop casts each entry to TextButton, so every element of buttons must be a
		// TextButton or the cast throws.
		foreach (TextButton current in this.buttons)
		{
			current.onTapedEvent += this.buttonSelect_onTaped;
		}

		return base.onInit();
	}

	private void buttonSelect_onTaped(Control sender, int id, int status)
	{
		switch(id)
		{
		// Any id that is not listed, including 0, opens the news scene.
		default: {
				fadeToEnd("ui_menu_news");
			}
			break;
		
		case 1: {//お知らせ
				webviewObj = webview.showUrl(webviewDialog, Env.wevBaseUrl + "/menu/info2", "お知らせ");
				break;
			}
			
		case 2: {//迎撃ランキング
				fadeToEnd("ui_menu_ranking");
				break;
			}
			
		case 3: {
				fadeToEnd("ui_menu_property");
			}
			break;
			
		case 4: {
				fadeToEnd("ui_menu_dolllist");
			}
			break;
			
		case 5: {
				fadeToEnd("ui_menu_option");
			}
			break;

		case 6: {
				fadeToEnd("ui_menu_profile");
			}
			break;

		case 7: {//ヘルプ
				webviewObj = webview.showUrl(webviewDialog, Env.wevBaseUrl + "/menu/help", "ヘルプ");
				break;
			}
			
		case 8: {
				fadeToEnd("debug_menu");
			}
			break;
			
		case 9: {
				fadeToEnd("debug_local_party");
			}
			break;
			
		case 10: {
				fadeToEnd("develop_menu");
			}
			break;

		case 11:{ //利用規約
				webviewObj = webview.showUrl(webviewDialog, Env.wevBaseUrl + "/menu/others", "利用規約");
			break;
		}
		case 12:{
				fadeToEnd("develop_lobi");
			break;
		}
			
		// Id 101 does nothing here.
		case 101: //前のシーンに戻る 
			break;
		
		case 999: {//留末じゃに移行（ここを通るとテストモード）
				test();
			} break;
		}
	}
	

	/// <summary>
	/// FrameUpdate.
	/// </summary>
	protected override bool onUpdate()
	{
		// Checked every frame; once the webview has ended, its GameObject is destroyed and the
		// reference cleared.
		if (webviewObj != null && webviewObj.isEnd)
		{
			Destroy(webviewObj.gameObject);
			webviewObj = null;
		}
		
		return base.onUpdate();
	}
	
	
	private void test()
	{
		bool ret = true;
		
		// Worked trace: on the first call x is 0, so the button moves to x = -20; later calls move
		// it to -10, 0, 10 and 20. On the sixth call every flag is true, ret stays true, and the
		// menu fades to debug_menu.
		for (int x = 0; x < flag.Count; x++) 
		{
			if(flag[x])continue;
			
			ret = false;
			flag[x] = true;
			
			Vector3 position = buttons[0].transform.localPosition;
			position.x = -20 + x * 10;
			buttons[0].transform.localPosition = position;
	
			break;
		}

		if(ret)
		{
			fadeToEnd("debug_menu");
		}
	}
}
