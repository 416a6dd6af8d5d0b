using UnityEngine;
using pot;

/// <summary>
/// UI_menu_webNewspaper.
/// </summary>
public class ui_menu_news: ui_template
{
	
	/// <summary>
	/// URL.
	/// </summary>
	public static string INFO_URL = "http://pot-dev.example/web/menu/info2";
	
	/// <summary>
	/// ダイアログ.
	/// </summary>
	[SerializeField]
	private news_log dialog;
	
	private bool ready = false;
	
	/// <summary>
	/// リクエストプラセスためのオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on request the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onRequest()
	{
		// The text is set and ready is raised whatever the status, and result is cast with no
		// check.
		UsrData.loadInfomation(delegate(int status, object result, object usr_data) {
			
			//お知らせ取得
			dialog.Text = ((UsrInfomation)result).Text;
			ready = true;
			
		});
		return base.onRequest();
	}
	
	/// <summary>
	/// リクエストプラセスの間にオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on requesting the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onRequesting()
	{
		// Init waits until the notice callback has run.
		return ready;
	}
	
	/// <summary>
	/// 	インスタンス生成されるときのメソッド.
	/// </summary>
	/// <returns><c>true</c>, if init was oned, <c>false</c> otherwise.</returns>
	protected override bool onInit()
	{
		return base.onInit();
	}
	
	/// <summary>
	/// Frame Update.
	/// </summary>
	protected override bool onUpdate()
	{
		return base.onUpdate();
	}
}
