using System;
using System.Collections.Generic;
using UnityEngine;
using pot;

/// <summary>
/// Card collection list; loads the book, preloads card images, then shows them sorted with the
/// saved sort mode.
/// </summary>
public class ui_menu_dolllist : ui_template
{

	[SerializeField]
	private GameObject dollboxRoot;

	[SerializeField]
	private bookBox unitBox;
	
	//ソートダイアログのプレファブ
	[SerializeField]
	private GameObject sortDialogPrefab;
	
	//空ソートボタン
	[SerializeField]
	private SortButton sortButton;

	//ソートダイアログ
	private SortDialog sortDialog;
	
	
	private enum eState
	{
		requesting,
		init,
		stay,
		dollstatus,
		sleep,
	}

	private ui_menu_dolllist.eState state;

	/// <summary>
	/// リクエストプラセスためのオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on request the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onRequest()
	{
		this.requestBook();
		
		return base.onRequest();
	}
	private void requestBook()
	{
		//図鑑取得
		UsrData.loadBook(delegate(int status, object result, object usr_data) {
			if(status == 1) {
				// state changes only on status 1; a failed load is requested again.
				state = eState.init;
			}
			else {
				this.requestBook();
			}
		});
	}
	
	/// <summary>
	/// リクエストプラセスの間にオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on requesting the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onRequesting()
	{
		return !(state == eState.requesting);
	}

	/// <summary>
	/// ロードプラセスのオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on load the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onLoad()
	{
		UsrBookData data = UsrData.Book;
		foreach (KeyValuePair<int, UsrBookUnitData> current in data.Data) {
			// Only entries whose master id is in the unit library get their card loaded.
			if (MstData.LibraryUnit.Contains(current.Value.MstID)) {
				RuntimeData.requestLoadCard(current.Value.MstUnitData);
			}
		}
		
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}

	/// <summary>
	/// ロード プラセスの間のオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on loading the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onLoading()
	{
		return !RuntimeData.isLoading;
	}


	/// <summary>
	/// インスタンス生成される時のメソッド.
	/// </summary>
	/// <returns><c>true</c>, if init was oned, <c>false</c> otherwise.</returns>
	protected override bool onInit()
	{
		root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Menu).Sentence;

		root.enableAll();
		
		BGM("08_Doll");
		
		//ソートボタンを押したときのイベントをセット
		commonButtons.onSortEvent = delegate(Control sender, int a, int b) {
			if(sortDialog == null) {
				sortDialog = SortDialog.show(sortDialogPrefab, commonButtons.SortMode);
				sortDialog.gameObject.transform.parent = gameObject.transform;
			}
		};
		
		
		//空ソートボタンを押したときのイベントをセット
		sortButton.mode = (int)UsrData.LocalSettings.BookSortMode;
		sortButton.onTapedEvent = delegate(Control sender, int a, int b) {
			if(sortDialog == null) {
				sortDialog = SortDialog.show(sortDialogPrefab, (SortDialog.eResult)sortButton.mode);
				sortDialog.gameObject.transform.parent = gameObject.transform;
			}
		};
		
		
		commonButtons.show(commonButtons.eState.doll_box);
		commonButtons.SortMode = UsrData.LocalSettings.BookSortMode;
		headerBar.GetComponent<HeaderBar>().onInit();
		
		unitBox.showBox(0, UsrData.LocalSettings.BookSortMode);

		return true;
	}

	protected override bool onUpdate()
	{
		if (root.telopBar.LoopChange) {
			root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Menu).Sentence;
		}
		
		//ソートダイアログが閉じたら
		if(sortDialog != null){
			if (sortDialog.isEnd) {
				//空ソートボタンがあれば更新
				if (sortButton != null) {
					// On close the result is copied to the sort button, saved as the book sort
					// mode, and used to re-sort the box, in that order.
					sortButton.mode = (int) sortDialog.result;
				}

				// ローカルセーブ：カードソート
				pot.UsrData.LocalSettings.BookSortMode = sortDialog.result;

				//ユニットボックスを更新
				unitBox.sort(pot.UsrData.LocalSettings.BookSortMode);
			
				sortDialog.destroy();
				sortDialog = null;
			}
		}

		return true;
	}
	
	
	private void button_onSelected(Control sender, int id, int status)
	{
		Debug.Log(string.Format("dollbox.button_onSelected:{0}", sender));
		
		//ボタンが押されたら
		switch(id) {
		case 0: {
			break;
		} }
	}

	protected override bool onRised()
	{
		return true;
	}
	
	/// <summary>
	/// On fall the list is hidden and this component disabled; dollstatus_onEnd undoes both.
	/// </summary>
	protected override bool onFalled()
	{
		dollboxRoot.SetActive(false);

		enabled = false;
		return true;
	}
	
	private void dollstatus_onEnd(Control sender, int id, int status)
	{
		dollboxRoot.SetActive(true);
		enabled = true;
		commonButtons.show(commonButtons.eState.menu_dolllist);

		rise();
		
		shortcutBar.show();
		telopBar.show();
	}
	
	public override bool onFocus(bool value)
	{
		if (value) {
			unitBox.FavoriteChk();
			root.enableAll();
			commonButtons.show(commonButtons.eState.menu_dolllist);
		}
		return base.onFocus(value);
	}
	
	//ハードウェアの［戻るボタン（Android系）］
	public override void onBackTaped()
	{
		// In the dollstatus state, back goes back to stay and does not leave the scene.
		switch(state) {
		case eState.dollstatus: {
			state = eState.stay;
			break;
		}
		default: {
			base.onBackTaped();
			break;
		} }
	}
}
