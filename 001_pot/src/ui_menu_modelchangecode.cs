using UnityEngine;
using pot;

/// <summary>
/// 解析遵守査プレート.
/// </summary>
public class ui_menu_modelchangecode : SceneBase
{
	//!公開に成功したときに出す表示オブジェクト.
	[SerializeField]
	private GameObject publish_dialog;
	//!公開に失敗したときに出す表示オブジェクト.
	[SerializeField]
	private GameObject not_publish_dialog;
	//!公開に成功したときの文章データ格納オブジェクト.
	[SerializeField]
	private TextMesh publish_text;
	//!公開に失敗したときの文章データ格納オブジェクト.
	[SerializeField]
	private TextMesh not_publish_text;
	//!決定ボタンを押したときのオブジェクト.
	[SerializeField]
	private Control btnOK;

	//!migration/createAuthInfo　のレスポンスで失敗時かどうか.
	private bool code_error;
	//!migration/createAuthInfo　のレスポンスで受け取った引き継ぎコード.
	private string code;

	/// <summary>
	/// リクエスト解析遵守査プレートためのオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on request the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onRequest()
	{
		// Status 1 alone counts as success; 0 and any other status set code_error.
		pot.UsrData.migrationCreate(delegate(int status, object result, object usr_data) {
		switch(status)
		{
				//!正常にレスポンス
				case 1:
				{
					code_error = false;
					code = JsonValue.get<string>(result as System.Collections.Generic.Dictionary<string, object>, "code", string.Empty);
					break;
				}
				//!/migration/createAuthの実行中にエラー
				default:
				case 0:
				{
					//!遷移したい条件がない場合(公開失敗)としてとらえる
					code_error = true;
					break;
				}
				
			}
		});
		return base.onRequest();
	}
	/// <summary>
	/// リクエスト解析遵守査プレートの間にオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on requesting the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onRequesting()
	{
		// The request phase waits until the API service is idle, so code_error is set before
		// onInit reads it.
		return !ApiService.isBusy;
	}
	/// <summary>
	/// インスタンス生成されるときのメソッド.
	/// </summary>
	/// <returns><c>true</c>, if init was oned, <c>false</c> otherwise.</returns>
	protected override bool onInit()
	{
		//!タッチパネルの反応をすべて起こるようにする指示.
		root.enableAll();
		
		root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Menu).Sentence;

		//!共通コンフィグを表示.
		commonButtons.show(commonButtons.eState.menu_plate_menu_kishuhen);
		
		//!BGM再生.
		BGM("09_Select");
		
		
		if (code_error)
		{
			publish_dialog.SetActive(false);
			not_publish_dialog.SetActive(true);
		}
		else
		{
			publish_dialog.SetActive(true);
			not_publish_dialog.SetActive(false);
		}

		//!文章の中身を取得
		publish_text.text = pot.MstData.LibraryTextData["mn-8"] + "\n" + pot.MstData.LibraryTextData["dt4801"] + " " + pot.Env.PlayerID + "\n" + pot.MstData.LibraryTextData["dt4802"] + " " + code;
		not_publish_text.text = pot.MstData.LibraryTextData["mn-9"];
		
		btnOK.onTapedEvent = delegate(Control sender, int id, int status)
		{
			//!「確認」ボタンを押したときはホーム画面に戻る
			fadeToEnd("ui_home");
		};

		return base.onInit();
	}
}
