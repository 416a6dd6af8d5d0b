/*
 * Runs the recording and sharing screen. onRequest asks UsrData.lobiEncrypt for a cipher and iv
 * and keeps them in m_exId and m_iv. onRequesting holds the scene while ApiService is busy. onInit
 * then signs up with those two values, keeps the "lobi-account" PlayerPrefs entry equal to the
 * current player name, and wires the buttons and the recording checkbox. On devices without
 * recording support, onUpdate later destroys the notice dialog once it has ended.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using pot;

public class ui_lobi : SceneBase
{

	[SerializeField]
	private TextButton btnOpenLobi;

	[SerializeField]
	private TextButton btnPostLobi;
	
	[SerializeField]
	private TextButton btnHelp;
	
	[SerializeField]
	private Checkbox chkRecording;
	[SerializeField]
	private SpriteRenderer chkRecordingSprite;
	
	/// <summary>
	/// Set only when lobiEncrypt reports status 1, from its "cipher" entry; on any other status it
	/// keeps its default null, which is what LobiSignUp then receives.
	/// </summary>
	string m_exId;
	/// <summary>
	/// Taken from the same status-1 response as m_exId, from its "iv" entry; null otherwise.
	/// </summary>
	string m_iv;

	private dialog m_dlg;

	/// <summary>
	/// リクエストプラセスためのオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on request the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onRequest()
	{
		// The callback writes the fields asynchronously, so nothing may read them until the
		// request phase is over.
		pot.UsrData.lobiEncrypt(delegate(int status, object result, object usr_data) {
			if (status == 1) {
				Dictionary<string, object> ret = result as Dictionary<string, object>;
				m_exId = JsonValue.get(ret, "cipher", String.Empty);
				m_iv = JsonValue.get(ret, "iv", String.Empty);
			}
		});
		
		return base.onRequest();
	}

	/// <summary>
	/// リクエストプラセスの間にオーバーライドメソッド.
	/// </summary>
	/// <returns><c>true</c> if this instance on requesting the specified dt; otherwise, <c>false</c>.</returns>
	protected override bool onRequesting()
	{
		// The request phase ends only once ApiService is idle, which gives the encrypt callback a
		// chance to run before onInit reads m_exId and m_iv.
		return !ApiService.isBusy;
	}

	/// <summary>
	/// 	インスタンス生成されるときのメソッド.
	/// </summary>
	/// <returns><c>true</c>, if init was oned, <c>false</c> otherwise.</returns>
	protected override bool onInit()
	{
		
		// The dialog is kept in m_dlg so that onUpdate can destroy it after it ends; hiding the
		// checkbox stops the user from enabling recording here.
		if(!LobiService.LobiRecIsSupported){
			m_dlg = dialog.showOk(root.dialogOk,"誠に申し訳ありませんが、\nこの端末は録画機能に対応しておりません。");
			chkRecording.gameObject.SetActive(false);
		}
		
		// Whichever branch runs, the stored name ends up equal to PlayerName. For example, stored
		// "" becomes the player name; stored "A" with player "B" becomes "B"; stored "B" with
		// player "B" makes no call to UpdateUserName.
		LobiService.LobiSignUp("YOUR_LOBI_CLIENT_ID", m_exId, m_iv, delegate{
			string lobi_account_name = PlayerPrefs.GetString("lobi-account");
			if(string.IsNullOrEmpty(lobi_account_name)){
				lobi_account_name = pot.UsrData.Status.PlayerName;
				LobiService.UpdateUserName(lobi_account_name);
				PlayerPrefs.SetString("lobi-account",lobi_account_name);
			}else{
				if(lobi_account_name != pot.UsrData.Status.PlayerName){
					lobi_account_name = pot.UsrData.Status.PlayerName;
					LobiService.UpdateUserName(lobi_account_name);
					PlayerPrefs.SetString("lobi-account",lobi_account_name);
				}
			}
		});

		commonButtons.show (commonButtons.eState.movie_setting);
		headerBar.show ();
		shortcutBar.show ();
		commonButtons.backButton.show ();
		BGM("09_Select");
		
		btnOpenLobi.onTapedEvent = openLobi;
		btnPostLobi.onTapedEvent = openLobiSelf;
		btnHelp.onTapedEvent = help;
		chkRecording.onTapedEvent = recording;
		// The checkbox starts from the current service setting, and recording() writes its state
		// back on each tap.
		chkRecording.isChecked = LobiService.LobiRecEnabled;
		
		this.fader.fadeIn();
		
		return base.onInit();
	}

	protected override bool onUpdate()
	{
		
		// Polled every frame. The dialog is destroyed only after it reports isEnd, and nulling the
		// field stops it being destroyed twice.
		if(m_dlg != null && m_dlg.isEnd){
			m_dlg.destroy();
			m_dlg = null;
		}
		
		return base.onUpdate();
	}
	
	/// <summary>
	/// Opens the lobi.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="status">Status.</param>
	private void openLobi(Control sender ,int id ,int status)
	{
		LobiService.PresentLobiPlay();
	}

	private void openLobiSelf(Control sender ,int id ,int status)
	{
		// Opens the same view as openLobi, but with this player's ID as text and an empty second
		// argument.
		LobiService.PresentLobiPlay(pot.Env.PlayerID.ToString(),string.Empty);
	}
	
	/// <summary>
	/// Help the specified sender, id and status.
	/// </summary>
	/// <param name="sender">Sender.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="status">Status.</param>
	private void help(Control sender ,int id ,int status)
	{
		LobiService.PresentLobiHelp();
	}

	private void recording(Control sender ,int id ,int status)
	{
		// Copies whatever isChecked holds when the tap event fires into LobiRecEnabled.
		LobiService.LobiRecEnabled = chkRecording.isChecked;
	}

}
