/*
 * Runs the login-bonus screen as two linked state machines. Phase chooses the section:
 * consecutive-day stamps, the next-item preview, the cumulative total, each event bonus, then
 * friend points. DialogStep moves that section's dialog through init, show, get, stay, delete and
 * end. Both property setters act on assignment. PhaseChange and DialogStepChage pass through
 * delay_wait, which onUpdate times with the shared timer and delay fields. Entering a section
 * phase restarts DialogStep at init, and StepChange_End picks the following section. Screen taps
 * advance the dialog, and the skip button jumps to end, which fades to ui_home.
 */
using UnityEngine;
using System.Collections.Generic;
using pot;
using Calrivio;

public class BaseUiLoginBonus : ui_template
{
	#region 定数
	private const float PahseChangeDelay = 0.4f;
	/// <summary>
	/// Seconds waited before get once the dialog reaches isStay, and again before stay.
	/// </summary>
	private const float StepChangeDelay = 0.4f;
	#endregion

	#region サブクラス
	/// <summary>
	/// Each step other than _none_ is reached through delay_wait by DialogStepChage; onUpdate moves
	/// init to show, show to get, and get to stay.
	/// </summary>
	public enum eDialogStep
	{
		_none_,
		delay_wait,
		init,
		show,
		get,
		stay,
		delete,
		end,
	}
	/// <summary>
	/// PhaseChangeCheck compares these as integers, so the section values must keep the order
	/// continuity_login &lt; next_item &lt; total_login &lt; event_login &lt; point_get.
	/// </summary>
	public enum ePhase
	{
		none,
		init,
		delay_wait,
		load,
		
		continuity_login,
		next_item,
		total_login,
		event_login,
		point_get,
		
		end,
	}
	#endregion

	#region シリアライズ
	[SerializeField]
	private GameObject login_prefab;
	[SerializeField]
	private GameObject pop_prefab;
	[SerializeField]
	private GameObject next_item_prefab;
	[SerializeField]
	private GameObject princess_message;
	[SerializeField]
	private TextMesh message_text;
	[SerializeField]
	private TextButton skip_button;
	[SerializeField]
	private Control tap_screen;
	#endregion

	#region メンバ

	/// <summary>
	/// The section's data currently shown; next_item has no data of its own and reads the
	/// consecutive-day data left here by continuity_login.
	/// </summary>
	private UsrLoginBonusData bonusData;

	private LoginBonusDialog login_bonus_dialog;
	private NextLoginItemDialog next_item_dialog;

	/// <summary>
	/// Set by HideTap; while set, onUpdate keeps tap_screen hidden until the watched dialog's
	/// animation ends.
	/// </summary>
	private bool login_dialog_check = false;
	private bool next_item_dialog_check = false;

	/// <summary>
	/// Index into SpecialBonus of the event shown; ScreenTaped increments it as each event is
	/// dismissed.
	/// </summary>
	private int event_count = 0;

	/// <summary>
	/// Seconds the current delay_wait lasts; PhaseChange and DialogStepChage both write it and the
	/// shared timer.
	/// </summary>
	private float delay = 0.5f;
	
	private float timer;
	
	private eDialogStep _dialog_step;
	/// <summary>
	/// The setter runs the matching StepChange_ handler; delay_wait and _none_ have none.
	/// </summary>
	public eDialogStep DialogStep {
		get {
			return _dialog_step;
		}
		set {
			_dialog_step = value;
			switch (_dialog_step) {
			case eDialogStep._none_:
				break;
			case eDialogStep.init:		StepChange_Init();		break;
			case eDialogStep.show:		StepChange_Show();		break;
			case eDialogStep.get:		StepChange_Get();		break;
			case eDialogStep.stay:		StepChange_Stay();		break;
			case eDialogStep.delete:	StepChange_Delete();	break;
			case eDialogStep.end:		StepChange_End();		break;
			}
		}
	}
	private eDialogStep _next_dialog_step;
	private void StepChange_Init() {}
	/// <summary>
	/// Builds the section's dialog and fills the message from library text templates.
	/// </summary>
	private void StepChange_Show() {
		switch (Phase) {
		case ePhase.continuity_login:
			if (pot.UsrData.LoginBonus.ContinuetyBonus != null) {
				bonusData = pot.UsrData.LoginBonus.ContinuetyBonus;
			}
			else {
				// With no consecutive-day data the next section with data follows.
				PhaseChangeCheck();
				break;
			}
			
			login_bonus_dialog = LoginBonusDialog.show (login_prefab,bonusData.NowTable,bonusData.Day);
			login_bonus_dialog.gameObject.transform.parent = this.gameObject.transform;
			login_bonus_dialog.SetStampDay	(bonusData.Day);
			// The first argument is 0 here, 1 for the total section and 2 for events, where a
			// title plate sprite is also passed.
			login_bonus_dialog.ChangeBonusInfo(0,null);
			message_text.text = string.Format(pot.MstData.LibraryTextData["dt7203"]
			                                  ,ItemNameText(bonusData.Bonus));
			HideTap(true);
			break;
		case ePhase.next_item:
			// Uses the consecutive-day data still in bonusData to preview the following day's
			// reward.
			UsrLoginBonusItem item = NextItemData(bonusData.NowTable ,bonusData.Day);
			next_item_dialog = NextLoginItemDialog.show(next_item_prefab,item);
			next_item_dialog.gameObject.transform.parent = this.gameObject.transform;
			message_text.text = string.Format(pot.MstData.LibraryTextData["dt7204"]
			                                  ,ItemNameText(item)+ItemNumText(item));
			// Watches the next-item dialog's animation instead of the stamp dialog.
			HideTap(false);
			break;
		case ePhase.total_login:
			if (pot.UsrData.LoginBonus.TotalBonus != null) {
				bonusData = pot.UsrData.LoginBonus.TotalBonus;
			}
			else {
				// With no total data, loading runs and then the event section starts.
				PhaseLoadChange(ePhase.event_login);
				break;
			}
			this.commonButtons.showTitleOnly (commonButtons.eState.loginbonus_tuusan);
			login_bonus_dialog = LoginBonusDialog.show (login_prefab,bonusData.NowTable,bonusData.Day);
			login_bonus_dialog.gameObject.transform.parent = this.gameObject.transform;
			login_bonus_dialog.SetStampDay	(bonusData.Day);
			login_bonus_dialog.ChangeBonusInfo(1,null);
			// The first table day at or after today. When today is itself a reward day, dt7206
			// names the reward; otherwise dt7205 gets the days left. Example: Day 7 with table
			// days 5 and 10 gives next_day 10 and 3 days left.
			int next_day = NextTotalNum(bonusData.NowTable,bonusData.Day);
			if(next_day == bonusData.Day) {
				message_text.text = string.Format(pot.MstData.LibraryTextData["dt7206"]
				                                  ,bonusData.Day,ItemNameText(bonusData.Bonus));
			}
			else {
				message_text.text = string.Format(pot.MstData.LibraryTextData["dt7205"]
				                                  ,bonusData.Day,next_day - bonusData.Day);
			}
			HideTap(true);
			break;
		case ePhase.event_login:
			if (pot.UsrData.LoginBonus.SpecialBonus != null) {
				bonusData = pot.UsrData.LoginBonus.SpecialBonus[event_count];
			}
			else {
				event_count++;
				if(event_count >= pot.UsrData.LoginBonus.SpecialTableNum || event_count >= pot.UsrData.LoginBonus.SpecialBonus.Count) {
					PhaseLoadChange(ePhase.point_get);
				}
				break;
			}
			this.commonButtons.showTitleOnly (commonButtons.eState.loginbonus_tuusan);
			login_bonus_dialog = LoginBonusDialog.show (login_prefab,bonusData.NowTable,bonusData.Day);
			login_bonus_dialog.gameObject.transform.parent = this.gameObject.transform;
			login_bonus_dialog.SetStampDay	(bonusData.Day);

			// The sprite stays null when its bundle is not loaded; onLoad requested these bundles
			// for every event.
			Sprite image = null;
			string key = bonusData.TitlePlateImg;
			AssetBundle bundle = RuntimeData.GetBundle (key);
			if (bundle != null) {
				image = RuntimeData.GetBundle (key).Load (key,typeof(Sprite)) as Sprite;
			}
			login_bonus_dialog.ChangeBonusInfo(2,image);

			image = null;
			key = bonusData.StampBgImg;
			bundle = RuntimeData.GetBundle (key);
			if (bundle != null) {
				image = RuntimeData.GetBundle (key).Load (key,typeof(Sprite)) as Sprite;
			}
			login_bonus_dialog.ChangeBonusFlame(image);

			string text = pot.MstData.LibraryTextData["dt7207"];
			// If the template has a fifth placeholder, characters 5–6 and 8 onward of each date
			// are passed separately, splitting a yyyy-MM-dd layout into month and day. Otherwise
			// everything from index 5 onward is passed as one piece.
			if( text.Contains("{4}") )
			{
				message_text.text = string.Format(pot.MstData.LibraryTextData["dt7207"]
				                                  ,bonusData.BeginDay.Substring(5,2),bonusData.BeginDay.Substring(8)
				                                  ,bonusData.EndDay.Substring(5,2),bonusData.EndDay.Substring(8)
				                                  ,bonusData.Name);
			}
			else
			{
				message_text.text = string.Format(pot.MstData.LibraryTextData["dt7207"]
				                                  ,bonusData.BeginDay.Substring(5)
				                                  ,bonusData.EndDay.Substring(5)
				                                  ,bonusData.Name);
			}
			HideTap(true);
			break;
		case ePhase.point_get:
			// No dialog is built and HideTap is not called, so tap_screen stays as it was.
			message_text.text = string.Format(pot.MstData.LibraryTextData["dt7208"]
			                                  ,pot.UsrData.LoginBonus.FriendNum
			                                  ,pot.UsrData.LoginBonus.OtherNum
			                                  ,pot.UsrData.LoginBonus.TotalPoint);
			break;
		}
	}
	/// <summary>
	/// Plays the stamp animation for today's day on the three stamp-card sections.
	/// </summary>
	private void StepChange_Get() {
		switch (Phase) {
		case ePhase.continuity_login:
		case ePhase.total_login:
		case ePhase.event_login:
			login_bonus_dialog.NextStampAnime(bonusData.Day);
			break;
		}
	}
	private void StepChange_Stay() {}
	/// <summary>
	/// Closes the dialogs; onUpdate then waits for the stamp dialog's isEnd before destroying it
	/// and moving to end.
	/// </summary>
	private void StepChange_Delete() {
		if (login_bonus_dialog != null) {
			login_bonus_dialog.Close();
		}

		if (next_item_dialog != null) {
			next_item_dialog.Close();
		}
	}
	/// <summary>
	/// Picks the next section once the current dialog ends. continuity_login always loads
	/// next_item, and point_get finishes the screen.
	/// </summary>
	private void StepChange_End() {
		switch (Phase) {
		case ePhase.continuity_login:
			PhaseLoadChange(ePhase.next_item);
			break;
		case ePhase.next_item:
			PhaseChangeCheck();
			break;
		case ePhase.total_login:
			PhaseChangeCheck();
			break;
		case ePhase.event_login:
			PhaseChangeCheck();
			break;
		case ePhase.point_get:
			PhaseChange(ePhase.end,0);
			break;
		}
	}

	/// <summary>
	/// Because only later sections are tried, the screen never goes back. event_login uses &lt;= so
	/// it can repeat for each remaining event. Example: from next_item with TotalBonus set,
	/// total_login is loaded; without it and with no events, point_get follows if any friend or
	/// other points exist, else end.
	/// </summary>
	private void PhaseChangeCheck() {
		int s = (int)Phase;
		if(s < (int)ePhase.total_login && pot.UsrData.LoginBonus.TotalBonus != null) {				//ロード開始
			PhaseLoadChange(ePhase.total_login);
			return;
		}
		else if(s <= (int)ePhase.event_login && pot.UsrData.LoginBonus.SpecialBonus != null
		        && event_count < pot.UsrData.LoginBonus.SpecialTableNum
		        && event_count < pot.UsrData.LoginBonus.SpecialBonus.Count) {
			PhaseChange(ePhase.event_login,0);
			return;
		}
		else if(s < (int)ePhase.point_get && (pot.UsrData.LoginBonus.FriendNum + pot.UsrData.LoginBonus.OtherNum) > 0) {
			PhaseChange(ePhase.point_get,0);
			return;
		}
		else {
			PhaseChange(ePhase.end,0);
		}
	}
	
	/// <summary>
	/// onUpdate assigns _next_phase once the timer exceeds f; with f = 0 this still takes at least
	/// one frame.
	/// </summary>
	public void PhaseChange(ePhase value, float f) {
		timer = 0;
		delay = f;
		_next_phase = value;
		Phase = ePhase.delay_wait;
	}
	
	private ePhase _phase;
	private ePhase _next_phase;

	/// <summary>
	/// Entering any section phase restarts the dialog at init. init, load and end have no side
	/// effect here and are handled each frame in onUpdate.
	/// </summary>
	private ePhase Phase
	{
		set {
			_phase = value;
			switch (_phase) {
			case ePhase.delay_wait: break;
			case ePhase.continuity_login:
			case ePhase.next_item:
			case ePhase.total_login:
			case ePhase.event_login:
			case ePhase.point_get:		DialogStep = eDialogStep.init;	break;
			}
		}
		get {
			return _phase;
		}
	}
	#endregion
	/// <summary>
	/// Phase is set to init first and then overridden to end when there is no login-bonus data, so
	/// onUpdate fades straight back to ui_home.
	/// </summary>
	protected override bool onInit()
	{
        base.onInit();

		this.commonButtons.showTitleOnly (commonButtons.eState.loginbonus_renzoku);
		this.telopBar.hide ();
		this.shortcutBar.hide();
		root.headerBarOff();
		this.commonButtons.backButtonHide();
		touch = Calrivio.peripheral.Touch.Instance;
		Phase = ePhase.init;
		if (pot.UsrData.LoginBonus == null) {
			Phase = ePhase.end;
		}
		skip_button.onTapedEvent = skip_onTaped;
		return true;
	}
	
	/// <summary>
	/// Requests the card bundle and each event's title plate and stamp background, then starts
	/// loading. onLoading reports ready once RuntimeData stops loading.
	/// </summary>
	protected override bool onLoad()
	{
		RuntimeData.requestLoadBundle("card");
		if (pot.UsrData.LoginBonus != null) {
			if (pot.UsrData.LoginBonus.SpecialBonus != null) {
				if (pot.UsrData.LoginBonus.SpecialBonus.Count > 0) {
					foreach (UsrLoginBonusData item in pot.UsrData.LoginBonus.SpecialBonus) {
						RuntimeData.requestLoadBundle(item.TitlePlateImg);
						RuntimeData.requestLoadBundle(item.StampBgImg);
					}
				}
			}
		}
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}

	protected override bool onLoading()
	{
		return !RuntimeData.isLoading;
	}
	
	protected override bool onUpdate()
	{
		switch (Phase) {
		// Shows the message box and skip button, then queues continuity_login with no delay.
		case ePhase.init:
			princess_message.SetActive(true);
			skip_button.gameObject.SetActive(true);
			PhaseChange(ePhase.continuity_login,0);
			break;
		case ePhase.delay_wait:
			if (DelayTime()) 
				Phase = _next_phase;
			break;
		case ePhase.load:								doLoading();			break;
		case ePhase.continuity_login:					PhaseContinuityLogin();	break;
		case ePhase.total_login:						PhaseTotalLogin();		break;
		case ePhase.end:
			princess_message.SetActive(false);
			skip_button.gameObject.SetActive(false);
			if (login_bonus_dialog != null) {
				login_bonus_dialog.gameObject.SetActive(false);
			}
			if (next_item_dialog != null) {
				next_item_dialog.gameObject.SetActive(false);
			}
			fadeToEnd("ui_home");
			break;
		}
		// The dialog step is advanced in the same frame, after the phase switch.
		switch (DialogStep) {
		case eDialogStep.delay_wait:
			if(DelayTime()) {
				DialogStep = _next_dialog_step;
			}
			break;
		case eDialogStep.delete:
			// Sections without a stamp dialog go straight to end; next_item_dialog, closed in
			// StepChange_Delete, is not waited on.
			if( login_bonus_dialog == null ) {
				DialogStepChage(eDialogStep.end,0f);
				break;
			}
			else if( login_bonus_dialog.isEnd ) {
				login_bonus_dialog.destroy();
				login_bonus_dialog = null;
				DialogStepChage(eDialogStep.end,0f);
			}
			break;
		case eDialogStep.init:
			DialogStepChage(eDialogStep.show,0f);
			break;
		case eDialogStep.show:
			// Waits until the stamp dialog settles, so the stamp animation starts only after it is
			// fully shown.
			if( login_bonus_dialog == null ) {
				break;
			}
			else if( login_bonus_dialog.isStay ) {
				DialogStepChage(eDialogStep.get,StepChangeDelay);
			}
			break;
		case eDialogStep.get:		
			DialogStepChage(eDialogStep.stay,StepChangeDelay);	
			break;
		case eDialogStep.stay:			
			// Polled every frame: once the dialog reports isEnd, every result leads to delete.
			ButtonTaped();
			break;
		case eDialogStep.end:
			break;
		}
		// Once the dialog armed by HideTap finishes animating, taps are accepted again.
		if ((login_dialog_check && login_bonus_dialog.isAnimeEnd) || (next_item_dialog_check && next_item_dialog.isAnimeEnd)) {
			login_dialog_check = false;
			next_item_dialog_check = false;
			tap_screen.gameObject.SetActive(true);
		}
		// The handler is reassigned every frame, so taps always reach ScreenTaped.
		tap_screen.onTapedEvent = (Control sender,int id,int status) => {ScreenTaped();};
		return base.onUpdate();
	}


	#region イベント
	private void ButtonTaped () {
		if( login_bonus_dialog == null ){
			return;
		}
		if( login_bonus_dialog.isEnd ){
			switch (login_bonus_dialog.result) {
			case CommonDialog.eResult.ok:
				DialogStepChage(eDialogStep.delete,0f);
				break;
			case CommonDialog.eResult.cansel:
				DialogStepChage(eDialogStep.delete,0f);
				break;
			default:
				DialogStepChage(eDialogStep.delete,0f);
				break;
			}
		}
	}
	/// <summary>
	/// Each tap ends or deletes the current dialog, which leads to StepChange_End and the next
	/// section. continuity_login goes straight to end, so its stamp dialog stays up behind
	/// next_item until the next delete closes both.
	/// </summary>
	private void ScreenTaped() {
		bool  IsNext = false;
		switch (Phase) {
		case ePhase.continuity_login:
			DialogStepChage(eDialogStep.end,0f);
			break;
		case ePhase.next_item:
			if (pot.UsrData.LoginBonus.TotalBonus != null ||pot.UsrData.LoginBonus.SpecialBonus != null) {
				DialogStepChage(eDialogStep.delete,0f);
			}
			else {
				IsNext = true;
			}
			break;
		case ePhase.total_login:
			if (pot.UsrData.LoginBonus.SpecialBonus != null) {
				DialogStepChage(eDialogStep.delete,0f);
			}
			else {
				IsNext = true;
			}
			break;
		case ePhase.event_login:
			// Taps are ignored once closing is under way, so one event cannot advance event_count
			// twice.
			if (DialogStep == eDialogStep.delete || DialogStep == eDialogStep.end
			    || (DialogStep == eDialogStep.delay_wait
			        && (_next_dialog_step == eDialogStep.delete || _next_dialog_step == eDialogStep.end))) {
				break;
			}
			// If more events remain, delete then end makes PhaseChangeCheck re-enter event_login
			// with the new index.
			event_count++;
			if(event_count < pot.UsrData.LoginBonus.SpecialTableNum
			   && event_count < pot.UsrData.LoginBonus.SpecialBonus.Count) {
				DialogStepChage(eDialogStep.delete,0f);
			}
			else {
				IsNext = true;
			}
			break;
		case ePhase.point_get:
			DialogStepChage(eDialogStep.delete,0f);
			break;
		}
		// On the last section, end is used when points remain to be shown; otherwise delete, which
		// also leads to end.
		if (IsNext) {
			if( (pot.UsrData.LoginBonus.FriendNum + pot.UsrData.LoginBonus.OtherNum) >0 ) {
				DialogStepChage(eDialogStep.end,0);
			}
			else {
				DialogStepChage(eDialogStep.delete,0);
			}
		}
	}
	
	void skip_onTaped (Control sender, int id, int status)
	{
		PhaseChange(ePhase.end,0f);
	}
	#endregion

	/// <summary>
	/// Starts the load coroutine and parks in load; doLoading, polled by onUpdate, switches to the
	/// stored phase once RuntimeData stops loading.
	/// </summary>
	public void PhaseLoadChange(ePhase phase) {
		loading_next = phase;
		loading();
		Phase = ePhase.load;
	}

	private ePhase loading_next = ePhase.init;

	private void loading() {
		StartCoroutine (RuntimeData.loadResource ());
	}
	public void doLoading() {
		if (RuntimeData.isLoading == false) {
			Phase = loading_next;
		}
	}
	#region 表記作り
	/// <summary>
	/// Currencies get fixed labels, while unit and class-change material names come from master
	/// data. Kinds not listed give an empty string.
	/// </summary>
	private string ItemNameText (UsrLoginBonusItem item) {
		string txt = string.Empty;
		switch (item.itemKind) {
		case ItemKind.stone:				txt = "聖魂石";
			break;
		case ItemKind.coin:					txt = "コイン";
			break;
		case ItemKind.gacha_point:			txt = "ガチャポイント";
			break;
		case ItemKind.gacha_ticket:			txt = "ガチャチケット";
			break;
		case ItemKind.unit:					txt = pot.MstData.LibraryUnit.Get(item.unitData.MstID).Name;
			break;
		case ItemKind.cc_material:			txt = pot.MstData.LibraryClassChangeListData.Get(item.CcMaterialType).Name;
			break;
		case ItemKind.map:case ItemKind.rare_map:			txt = "マップ";
			break;
		}
		return txt;
	}

	/// <summary>
	/// The amount followed by a counter suffix, for example a coin amount of 3 gives "3枚". unit
	/// returns an empty string so only the name shows, and map kinds keep the bare number.
	/// </summary>
	private string ItemNumText (UsrLoginBonusItem item) {
		string txt = item.itemAmount.ToString();
		switch (item.itemKind) {
		case ItemKind.stone:				txt += "個";
			break;
		case ItemKind.cc_material:			txt += "個";
			break;
		case ItemKind.coin:					txt += "枚";
			break;
		case ItemKind.gacha_ticket:			txt += "枚";
			break;
		case ItemKind.gacha_point:			txt += "Ｐ";
			break;
		case ItemKind.unit:					txt = string.Empty;
			break;
		}
		return txt;
	}

	private UsrLoginBonusItem NextItemData(List<UsrLoginBonusItem> items, int now_day) {
		// Days wrap in a cycle of ten: now_day 7 gives 8, and now_day 10 gives 1. If no item is on
		// or after that day, the first item is returned.
		int today = now_day % 10 + 1;
		foreach (UsrLoginBonusItem item in items) {
			if (item == null) {
				continue;
			}
			if (item.Day >= today) {
				return item;
			}
		}
		return items[0];
	}

	/// <summary>
	/// Returns the Day of the first non-null item on or after now_day, or -1 if none is.
	/// </summary>
	private int NextTotalNum (List<UsrLoginBonusItem> items, int now_day) {
		int next = -1;
		foreach (UsrLoginBonusItem item in items) {
			if (item == null) {
				continue;
			}
			if (item.Day >= now_day) {
				next = item.Day;
				break;
			}
		}
		return next;
	}
	#endregion
	#region 取得ページ前処理
	/// <summary>
	/// Hides the tap target until onUpdate sees the chosen dialog's animation end.
	/// </summary>
	private void HideTap(bool login) {
		tap_screen.gameObject.SetActive(false);
		if (login) {
			login_dialog_check = true;
		}
		else {
			next_item_dialog_check = true;
		}
	}
	#endregion
	#region 各ログインボーナス画面
	private void PhaseContinuityLogin() {
	}

	private void PhaseNewContinuityLogin() {
	}
	
	private void PhaseTotalLogin() {
	}

	private void PhaseNewTotalLogin() {
	}
	#endregion
	#region サブ関数
	/// <summary>
	/// Returns true on the first call after the accumulated time exceeds delay, and resets the
	/// timer. With delay 0, the first call only adds deltaTime and the next returns true.
	/// </summary>
	private bool DelayTime()
	{
		if (timer > delay) {
			timer = 0;
			return true;
		}
		timer += Time.deltaTime;
		return false;
	}
	// ディレイにを指定
	public void DialogStepChage( eDialogStep value, float f ) {
		// Writes the same timer and delay that PhaseChange uses.
		timer = 0;
		delay = f;
		_next_dialog_step = value;
		DialogStep = eDialogStep.delay_wait;
	}
	#endregion

}
