/*
 * Runs the received-mail screen. Through the ui_template hooks it requests the mailbox, waits
 * until mail_list is filled, builds the rows, queues the cards of mails that have a sender
 * character and waits for them to load. After that, onUpdate dispatches on Phase. A receive tap
 * opens the mail text dialog, and its answer may lead to a check dialog for deleting or
 * protecting. The remove and receive-all buttons open their own dialogs. Server calls go through
 * pot.UsrData with callbacks, and the waiting phase does nothing until a callback sets the next
 * phase.
 */
using UnityEngine;
public class ui_mail_receiving : ui_template
{
	public enum ePhase
	{
		main,				//通常画面
		text,				//メールテキスト画面
		check,				//中間確認(保護して閉じますか？等の質問)
		all_delete,			//全削除前確認
		all_recipt_dialog,	//受信ダイアログ
		waiting,			//APIサーバー通信時
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected void Init()
	{

		// Destroys and recreates every row from mail_list and rebinds their events, so row ids are
		// counted from 0 again. The two footer buttons are assigned with =, so repeated calls
		// leave one handler each.
		this.mailList.MailListDestroy();
		this.mailList.MailListCreate(mail_list);
		this.mailList.setCardTapedEvent(this.card_onTaped);
		this.mailList.setReceivingTapedEvent(this.receiving_onTaped);

		this.scroll_pane.InitOriginUpdateBounds();

		buttonRemove.onTapedEvent = this.onRemove;
		buttonRecept.onTapedEvent = this.onReciptAll;
	}

	#region イベント

	#region Start実行イベント
	/// <summary>
	/// 受信ボタンがタップされた時.
	/// </summary>
	/// <param name="sender"></param>
	public void receiving_onTaped(Control sender, int id, int status)
	{

		// Opens the text dialog only when none is open; it is placed at local z -10 under this
		// screen, while check dialogs go to -20.
		if(mail_text_dialog == null)
		{
			mail_text_dialog = MailTextDialog.show_mailtext(mailTextDialogPrefab, mailList.getMailData(id));
			mail_text_dialog.transform.parent = gameObject.transform;
			Vector3 pos = mail_text_dialog.transform.localPosition;
			pos.z = -10;
			mail_text_dialog.transform.localPosition = pos;
		}
		// Kept so that a deletion confirmed later in CheckMain knows which row it concerns.
		this.receivingId = id;
		Phase = ePhase.text;
		// The row is shown as read locally at once; this method makes no server call for it.
		this.mailList.ReceivingTaped(id);
		Logger.Log(id + "番受信ボタンがタップされた");
	}

	/// <summary>
	/// カードボタンをタップされた時.
	/// </summary>
	/// <param name="sender"></param>
	public void card_onTaped(Control sender, int id, int status)
	{
	}
	#endregion

	void onRemove(Control sender, int id, int status)
	{
		CreateAllDeleteDialog();
		this.scroll_pane.InitOriginUpdateBounds();
	}
	void onReciptAll(Control sender, int id, int status)
	{
		Phase = ePhase.waiting;
		// Read before the request, so it tells whether unread mail existed before receiving.
		bool already = this.mailList.NewAlreadyMail();
		pot.UsrData.reciptAllMail( (eStatus, result, usr_data) => {
			if(eStatus == 1)
			{
				int present_count = (int)result;
				this.get_present = present_count;
				this.Init();
				// Any present received gives all_recipt; otherwise, unread mail before the call
				// gives new_recipt, and anything else gives no_recipt. A failed request also gives
				// no_recipt. For example, a result of 0 with one earlier unread mail gives
				// new_recipt.
				if(present_count>0)
				{
					this.recipt_type = MailReciptDialog.eMode.all_recipt;
				}
				else if(already)
				{
					this.recipt_type = MailReciptDialog.eMode.new_recipt;
				}
				else
				{
					this.recipt_type = MailReciptDialog.eMode.no_recipt;
				}
			}
			else
			{
				this.recipt_type = MailReciptDialog.eMode.no_recipt;
			}
			// Setting this phase opens the receive-all dialog through the Phase setter.
			Phase = ePhase.all_recipt_dialog;
		}, null);
		this.scroll_pane.InitOriginUpdateBounds();
	}

	#endregion

	#region UIリソース

	// 複数のボタン.
	[SerializeField] mail_receiving_list mailList = null;
	// テキストダイアログプレハブ.
	[SerializeField] GameObject mailTextDialogPrefab;
	// 保護するダイアログ.
	[SerializeField] GameObject mailProtectDialogPrefab;
	// 違反通報するダイアログ.
	[SerializeField] GameObject mailViolationDialogPrefab;
	// 削除ダイアログ.
	[SerializeField] GameObject mailDeleteDialogPrefab;
	//全削除ダイアログ.
	[SerializeField] GameObject mailAllDeleteDialogPrefab;
	//全削除実行済みダイアログ
	[SerializeField] GameObject mailAllDeleteOkDialogPrefab;
	//全受け取りダイアログ
	[SerializeField] GameObject mailAllReciptDialogPrefab;
	[SerializeField] GameObject mailAllReciptOkDialogPrefab;

	// 画面に複数表示されているボタン.
	// そして、本メールを複数表示もおなじ.
	// AndroidのListのようになる.
	// 本メールボタン、割り込み.

	// ScrollPane.
	// 複数のボタン群が入っている.
	[SerializeField] ScrollPane scroll_pane = null;

	// 受信メールダイアログ中のとき.
	// objScene->scroll_pane.
	// ScrollPaneの中に複数のMailボタンが入っている.
	// 子→子→script.
	// 子→子GameObject.
	[SerializeField] Control buttonRemove;
	[SerializeField] Control buttonRecept;

	#endregion

	// ステータス.
	private MailTextDialog mail_text_dialog = null;
	private CommonDialog check_dialog = null;
	private CommonDialog all_delete_dialog = null;
	private CommonDialog all_recipt_dialog = null;
	private pot.UsrLibraryMailData mail_list = null;

#region PROPERTY
	ePhase _phase = ePhase.main;
	/// <summary>
	/// The setter has a side effect: switching to all_recipt_dialog calls CreateReciptAllDialog,
	/// which creates the dialog only if none is open.
	/// </summary>
	ePhase Phase {
		get {
			return _phase;
		}

		set {
			_phase = value;
			switch(_phase)
			{
				case ePhase.all_recipt_dialog:
				CreateReciptAllDialog();
				break;
			}
		}
	}
	#endregion

	/// <summary>
	/// Answer of the mail text dialog, kept so CheckMain knows which question the check dialog was
	/// answering.
	/// </summary>
	CommonDialog.eResult dialog_result = CommonDialog.eResult._none_;

	int receivingId;

	/// <summary>
	/// Present count shown by the receive-all dialog, replaced on each successful receive-all.
	/// </summary>
	int get_present = 1;

	MailReciptDialog.eMode recipt_type = MailReciptDialog.eMode.all_recipt;
	protected override bool onRequest()
	{
		this.requestMailbox();
		// The mailbox load is asynchronous; onRequesting waits until mail_list has been filled. A
		// failed load is requested again.
		return base.onRequest();
	}
	private void requestMailbox()
	{
		pot.UsrData.loadMailbox((status, result, usr_data) => {
			if(status == 1)
			{
				// Cast with as, so a result of another type leaves mail_list null and onRequesting
				// keeps waiting.
				mail_list = result as pot.UsrLibraryMailData;
			}
			else
			{
				this.requestMailbox();
			}
		}, null);
	}
	protected override bool onRequesting()
	{
		return mail_list != null;
	}

	protected override bool onInit()
	{
		this.Init();
		return base.onInit();
	}

	protected override bool onLoad()
	{
		// Only mails with a nonzero SenderCharaID queue a card; all queued cards load in one
		// coroutine, which onLoading polls through RuntimeData.isLoading.
		foreach(pot.UsrMailData data in mail_list.Data)
		{
			if(data.SenderCharaID!= 0)
			{
				RuntimeData.requestLoadCard(pot.MstData.GetUnit((int)data.SenderCharaID));
			}
		}
		StartCoroutine(RuntimeData.loadResource ());
		return true;
	}
	protected override bool onLoading()
	{
		return !RuntimeData.isLoading;
	}


	protected override bool onUpdate()
	{
		switch(this.Phase)
		{
			case ePhase.main:
				//通常はUP
				break;
			case ePhase.text:
				TextMain();
				break;
			case ePhase.check:
				CheckMain();
				break;
			case ePhase.all_delete:
				AllDeleteMain();
				break;
			case ePhase.all_recipt_dialog:
				ReciptAllMain();
				break;
		}
		return base.onUpdate ();
	}

	void TextMain()
	{
		// Nothing happens until a receive tap has opened the text dialog and the dialog reports
		// isEnd.
		if(this.mail_text_dialog == null)
		{
			return;
		}
		if(mail_text_dialog.isEnd)
		{
			GameObject create_prefab = null;
			dialog_result = mail_text_dialog.result;
			string title_label = string.Empty, text_label = string.Empty;
			// ok closes without follow-up; cansel asks to confirm deletion; yes and no set the
			// protect flag on the server and on the local mail, then show a notice.
			switch(mail_text_dialog.result)
			{
				case CommonDialog.eResult.ok:
			        break;
				case CommonDialog.eResult.cansel:
					create_prefab = mailDeleteDialogPrefab;
					title_label = pot.MstData.LibraryTextData["dt1103t"];
					text_label = pot.MstData.LibraryTextData["dt1103"];
				  break;
				case CommonDialog.eResult.yes:
					pot.UsrData.protectMail(this.mail_text_dialog.MailData.MailID, true, null, null);
					this.mail_text_dialog.MailData.Protect = true;
					create_prefab = mailProtectDialogPrefab;
					title_label = pot.MstData.LibraryTextData["dt1301t"];
					text_label = pot.MstData.LibraryTextData["dt1301"];
				    break;
				case CommonDialog.eResult.no:
					pot.UsrData.protectMail(this.mail_text_dialog.MailData.MailID, false, null, null);
					this.mail_text_dialog.MailData.Protect = false;
					create_prefab = mailViolationDialogPrefab;
					title_label = pot.MstData.LibraryTextData["dt1301t"];
					text_label = pot.MstData.LibraryTextData["dt1302"];
				    break;
			}
			// On cansel the text dialog is kept in its stay state so it can be shown again if the
			// deletion is refused; any other answer destroys it.
			if(dialog_result == CommonDialog.eResult.cansel)
			{
				this.mail_text_dialog.AnimeState = CommonDialog.eStatus.stay;
			}
			else
			{
				this.mail_text_dialog.destroy();
				this.mail_text_dialog = null;
			}

			//second待ち
			if(create_prefab == null)
			{
				this.Phase = ePhase.main;
			}
			else
			{
				CreateCheckDialog(create_prefab, title_label, text_label);
				Phase = ePhase.check;
			}
		}
	}

	void CreateCheckDialog(GameObject create_prefab, string title_label, string text_label)
	{
		// Only one check dialog exists at a time; it sits at local z -20, in front of the text
		// dialog's -10.
		if(check_dialog == null)
		{
			check_dialog = CommonDialog.show(create_prefab);
			check_dialog.title_label.text = title_label;
			check_dialog.text_label.text = text_label;

			check_dialog.transform.parent = this.gameObject.transform;
			Vector3 local = check_dialog.transform.localPosition;
			local.z = -20;
			check_dialog.transform.localPosition = local;
		}
	}

	void CheckMain()
	{
		if(check_dialog == null)
		{
			// Reached after a confirmed deletion. The phase stays check while the text dialog
			// plays close_out, and the dialog is destroyed once it reports isEnd.
			if(mail_text_dialog != null)
			{
				if (mail_text_dialog.isEnd)
				{
					this.mail_text_dialog.destroy();
					this.mail_text_dialog = null;
					this.Phase = ePhase.main;
				}
			}
			else
			{
				return;
			}
		}
		else if(check_dialog.isEnd)
		{
			switch(check_dialog.result)
			{
				case CommonDialog.eResult.ok:
					switch(dialog_result)
					{
						// ok or no after the delete question returns to the text dialog, which was
						// left in stay.
						case CommonDialog.eResult.cansel:
							//check否定 mail_text再表示
							this.Phase = ePhase.text;
							break;
						default:
							break;
					}
					break;
				case CommonDialog.eResult.yes:
					switch(dialog_result)
					{
						case CommonDialog.eResult.cansel:
							if(mail_text_dialog != null)
							{
								mail_text_dialog.AnimeState = CommonDialog.eStatus.close_out;
							}
							// The mail id is read before DeleteMailData and Init, because the
							// rebuild renumbers the rows and receivingId would then point to
							// another mail.
							pot.UsrData.deleteMail(mailList.getMailData(receivingId).MailID, (status, result, usr_data) => {
							}, null);
							this.mailList.DeleteMailData(this.receivingId);
							this.Init();
							break;
						default:
							break;
					}
					break;
				case CommonDialog.eResult.no:
					switch(dialog_result)
					{
						case CommonDialog.eResult.cansel:
							//check否定 mail_text再表示
							this.Phase = ePhase.text;
							break;
						default:
							break;
					}
					break;
			}
			this.check_dialog.destroy();
			this.check_dialog = null;

			// With no text dialog left there is nothing to return to, so the screen goes back to
			// main.
			if(this.mail_text_dialog == null)
			{
				this.Phase = ePhase.main;
			}
		}
	}

	void AllDeleteMain()
	{
		if(this.all_delete_dialog == null)
		{
			return;
		}
		if (this.all_delete_dialog.isEnd)
		{
			switch(this.all_delete_dialog.result)
			{
				case CommonDialog.eResult.yes:
					// Local removal and the rebuild run in the callback whatever status it
					// reports, and the result notice is then handled in the check phase.
					Phase = ePhase.waiting;
					pot.UsrData.removeAllMail (
					(status, result, usr_data) => {
						this.mailList.AllDeleteMailData();
						this.Init();
						string resultText = pot.MstData.LibraryTextData["dt1101t"];
						string resultTitle = pot.MstData.LibraryTextData["dt1101"];
						this.CreateCheckDialog(mailAllDeleteOkDialogPrefab, resultText, resultTitle);
						this.Phase = ePhase.check;
					}, null);
					break;
				case CommonDialog.eResult.no:
					break;
			}
			this.all_delete_dialog.destroy();
			this.all_delete_dialog = null;
		}
	}

	void ReciptAllMain()
	{
		if(this.all_recipt_dialog == null)
		{
			return;
		}
		if (this.all_recipt_dialog.isEnd)
		{
			switch(this.all_recipt_dialog.result)
			{
				case CommonDialog.eResult.yes:
					break;
				case CommonDialog.eResult.no:
					break;
			}
			// Both answers are treated alike: back to main, and the dialog is destroyed.
			Phase = ePhase.main;
			this.all_recipt_dialog.destroy();
			this.all_recipt_dialog = null;
		}
	}

	public void CreateReciptAllDialog()
	{
		if(this.all_recipt_dialog == null)
		{
			// Shows recipt_type and get_present as set by the last receive-all callback.
			this.all_recipt_dialog = MailReciptDialog.show(mailAllReciptDialogPrefab,
							(this.recipt_type == MailReciptDialog.eMode.all_recipt) ? MailReciptDialog.eMode.all_recipt : this.recipt_type,
			                this.get_present);

			this.all_recipt_dialog.transform.parent = this.gameObject.transform;
			Vector3 local = this.all_recipt_dialog.transform.localPosition;
			local.z = -10;
			this.all_recipt_dialog.transform.localPosition = local;
		}
	}
	public void CreateAllDeleteDialog()
	{
		if(this.all_delete_dialog == null)
		{
			this.all_delete_dialog = CommonDialog.show(mailAllDeleteDialogPrefab);

			this.all_delete_dialog.transform.parent = this.gameObject.transform;
			Vector3 local = this.all_delete_dialog.transform.localPosition;
			local.z = -10;
			this.all_delete_dialog.transform.localPosition = local;

			this.all_delete_dialog.title_label.text = pot.MstData.LibraryTextData["dt1101t"];
			this.all_delete_dialog.text_label.text = pot.MstData.LibraryTextData["dt1102"];
		}

		// Set on every call, even when a dialog already existed, so that AllDeleteMain polls it.
		this.Phase = ePhase.all_delete;
	}

}
