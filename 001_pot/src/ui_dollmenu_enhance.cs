/*
 * Runs the doll-enhance screen as a phase state machine driven each frame from onUpdate: pick a
 * base unit in one dialog, pick material units in another, then send them to pot.UsrData to be
 * combined into the base. Each screen switch fades out, waits for fader.isCoverd, builds the next
 * dialog and fades back in; moving to the main screen goes through the load phase until
 * RuntimeData finishes loading. The static temp_BaseUnit, temp_MateUnit and init_phase carry the
 * selection and starting phase across instances. In the tutorial, fixed local units stand in for
 * the player's box, and the TutorialStep3 steps gate which taps are accepted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 人形メニュー 強化
/// </summary>
public class ui_dollmenu_enhance : ui_template
{

	#region INSPECT
	[SerializeField]
	dollstatus_layout layout;
	[SerializeField]
	EnhanceSelectDialog enhance_select_dialog;			//! @brief 強化選択ダイアログコントロール

	[SerializeField]
	GameObject enhanceBaseSelectDialogPrefab;
	[SerializeField]
	GameObject enhanceMaterialSelectDialogPrefab;
	[SerializeField]
	GameObject rareDollWarningPrefab;

	[SerializeField]
	dollstatus_layout dollstatusEnhance;
	[SerializeField]
	TextButton level_up_button;
	[SerializeField]
	private GameObject	sortDialogPrefab;		// ソートダイアログ
	[SerializeField]
	private SortButton sortButton;
	[SerializeField]
	GameObject noCoinDialogPrefab;
	#endregion

	#region Tutorial
	/// <summary>
	/// チュートリアル　人形強化
	/// </summary>
	public pot.UsrDeckData tutorial_deck;		// チュートリアル用デッキ
	public List<pot.UsrUnitData> tutorial_unit;	// チュートリアル用ユニット

	/// <summary>
	/// These two IDs equal entries 4 and 5 of tutorialUserUnitID; onInit loops over this array only
	/// for its length and places tutorial_unit[4] and tutorial_unit[5] into deck slots 0 and 1.
	/// </summary>
	private int[] tutorialFirstPartyUnitID = new int[]
	{
		31000800,
		11000200
	};
	/// <summary>
	/// Each ID is looked up with pot.MstData.GetUnit in onInit and becomes one tutorial_unit entry,
	/// so the order here fixes each entry's UnitID (0 to 7) and its index.
	/// </summary>
	private int[] tutorialUserUnitID = new int[]
	{
		31000200,
		31000200,
		31000200,
		31000200,
		31000800,
		11000200,
		21000500,
		41000200
	};

	/// <summary>
	/// The TutorialStep3 setter writes these values into LocalSettings.TutorialSubStep, so step5 is
	/// 5, step9 is 9, step19 is 19 and step22 is 22; those are the numbers the tap handlers compare
	/// against.
	/// </summary>
	public enum Tutorial3Phase
	{
		_none = 0,		// ｽﾃｯﾌﾟなし
		step1 = 1,
		step2,
		step3,
		step4,
		step5,
		step6,
		step7,
		step8,
		step9,
		step10,
		step11,
		step12,
		step13,
		step14,
		step15,
		step16,
		step17,
		step18,
		step19,
		step20,
		step21,
		step22,
		step23,
	}
	#endregion



	public delegate void MaterialOkButtonTapedEvent(List<pot.UsrUnitData> unit_data);

	SortDialog sortDialog;
	enhanceBaseSelectDialog enhance_base_select_dialog;			//! @brief 強化ベース選択ダイアログコントロール
	enhanceMaterialSelectDialog enhance_material_select_dialog;	//! @brief 強化素材選択ダイアログコントロール

	/// <summary>
	/// Each *_change phase starts a fade-out, and onUpdate then waits for full cover before
	/// building the screen and switching to the matching settled phase.
	/// </summary>
	public enum ePhase
	{
		init,

		base_select_change,									//! @brief ベースカード選択フェーズ
		base_select,

		stay_change,										//! @brief 通常フェーズ
		stay,

		material_select_change,
		material_select,

		rare_doll_check,									//! @brief レア度が高い人形を使った時のワーニング
		coin_warning,										//! @brief コイン不足時のワーニング
		warning,											//! @brief ワーニング
		load,												//! @brief ロード
		wait,												//! @brief リクエストレスポンスを待つフェーズ
		complete,											//! @brief コンプリートフェーズ
		error,
	}

	/// <summary>
	/// Written through the Phase setter everywhere except the default branch of onInit, which
	/// assigns it directly and so skips the fade, header-bar and sort-button side effects.
	/// </summary>
	protected ePhase _phase = ePhase.init;

	/// <summary>
	/// Set from outside before the screen opens; onInit reads it once and then resets it to init,
	/// so it only affects the next startup.
	/// </summary>
	public static ePhase init_phase = ePhase.init;

	/// <summary>
	/// Static so the chosen base and materials outlive this instance; onInit restores them and
	/// clears them back to null.
	/// </summary>
	public static pot.UsrUnitData temp_BaseUnit = null;
	public static List<pot.UsrUnitData> temp_MateUnit = null;

	/// <summary>
	/// Stops a second enhance tap from sending another request; it only becomes false again when
	/// Phase is set to stay.
	/// </summary>
	private bool tapedEnhanceButtoAlready;
	/// <summary>
	/// Shared by the rare-doll warning and the coin warning, so only one of them can be open at a
	/// time.
	/// </summary>
	private CommonDialog rare_doll_dialog;
	/// <summary>
	/// The phase the load phase moves to once RuntimeData stops loading.
	/// </summary>
	private ePhase loading_next;
	private bool isTutorial_3;
	private Tutorial3Phase tutorialStep3;
	/// <summary>
	/// Seconds accumulated in the timed tutorial steps; the ChangeStep methods for those steps
	/// reset it to zero.
	/// </summary>
	private float tutorial_wait;
	public static newtutorial_3_5 tutorial_scene_3_5;

	/// <summary>
	/// ソートボタンを押した時に行うことをフェーズごとに処理
	/// </summary>
	/// <param name="pha"></param>
	void SortButtonCheck(ePhase pha)
	{
		// The sort button is shown only while a selection dialog is settled (base_select or
		// material_select), because onUpdate applies the sort result only to the dialog of those
		// two phases.
		if (sortButton == null)
		{
			return;
		}

		switch (pha)
		{
		case ePhase.base_select: 
		case ePhase.material_select: 
			sortButton.gameObject.SetActive(true);
			break;
		default:
			sortButton.gameObject.SetActive(false);
			break;
		}
	}

	/// <summary>
	/// Assigning a phase runs its entry actions right away; the per-frame work for the phase
	/// happens in onUpdate.
	/// </summary>
	public ePhase Phase
	{
		set
		{
			// The first assignment out of init skips header layering; after that, change phases
			// drop the header bar's layer and settled phases raise it again.
			if (_phase != ePhase.init)
			{
				switch (value)
				{
				case ePhase.base_select_change:
				case ePhase.stay_change:
				case ePhase.material_select_change:
					HeaderBarLayerDown();
					break;
				case ePhase.base_select:
				case ePhase.stay:
				case ePhase.material_select:
					headerBar.LayerUp();
					break;
				}

				if (value == ePhase.stay)
				{
					tapedEnhanceButtoAlready = false;
				}
			}

			// Stored before the entry actions so SortButtonCheck and anything reading _phase
			// already see the new value.
			_phase = value;

			// ソートボタンの表示をチェック
			SortButtonCheck(_phase);

			switch (_phase)
			{
			case ePhase.init:
				break;

			case ePhase.stay_change:
				fader.fadeOut();
				break;

			case ePhase.base_select_change:
			case ePhase.material_select_change:
				fader.fadeOut();
				break;

			// Any earlier warning dialog is destroyed first so the shared field never loses track
			// of an open one; the dialog is then moved to z -61 and parented under this screen.
			case ePhase.rare_doll_check:
			{
				if (rare_doll_dialog != null)
				{
					GameObject.Destroy(rare_doll_dialog.gameObject);
					rare_doll_dialog = null;
				}
				rare_doll_dialog = CommonDialog.show(rareDollWarningPrefab);
				rare_doll_dialog.title_label.text = pot.MstData.LibraryTextData["dt1501t"];
				rare_doll_dialog.text_label.text = pot.MstData.LibraryTextData["dt1501"];
				Vector3 pos = rare_doll_dialog.transform.localPosition;
				pos.z = -61.0f;
				rare_doll_dialog.transform.localPosition = pos;
				rare_doll_dialog.transform.parent = this.gameObject.transform;
			}
			break;
			// Reuses rare_doll_dialog; CoinWarning polls it and returns to stay once it ends,
			// whatever the result.
			case ePhase.coin_warning:
			{
				if (rare_doll_dialog != null)
				{
					GameObject.Destroy(rare_doll_dialog.gameObject);
					rare_doll_dialog = null;
				}
				rare_doll_dialog = CommonDialog.show(noCoinDialogPrefab);
				rare_doll_dialog.ValueText.text = pot.MstData.LibraryTextData["dt1502"];
				Vector3 pos = rare_doll_dialog.transform.localPosition;
				pos.z = -61.0f;
				rare_doll_dialog.transform.localPosition = pos;
				rare_doll_dialog.transform.parent = this.gameObject.transform;
			}
			break;

			case ePhase.stay:
				// 選択フェーズ
				break;

			case ePhase.load:
				break;

			case ePhase.wait:
				break;

			case ePhase.complete:
				break;

			case ePhase.error:
				break;
			}
		}
	}

	/// <summary>
	/// Acts only while init_phase is stay_change, which holds during onInit's stay_change startup
	/// before init_phase is reset; the layer comes from dollstatusEnhance when it is assigned, else
	/// from this object.
	/// </summary>
	public void HeaderBarLayerDown()
	{
		switch (init_phase)
		{
		case ePhase.stay_change:
			if (dollstatusEnhance != null)
			{
				this.headerBar.LayerDown(dollstatusEnhance.gameObject.layer);
			}
			else
			{
				this.headerBar.LayerDown(this.gameObject.layer);
			}
			break;
		default:
			break;
		}
	}


	/// <summary>
	/// ロードの開始
	/// </summary>
	/// <param name="phase"></param>
	public void LoadStart(ePhase phase)
	{
		// Remembers the target phase, starts loading the base unit's resources and enters load;
		// doLoading then switches to loading_next once RuntimeData.isLoading turns false.
		fader.fadeOut();
		loading_next = phase;
		// Going to the main screen first clears the common buttons, drops both selection dialogs
		// and hides the shortcut and telop bars so they are not shown during the load.
		if (phase == ePhase.stay_change)
		{
			if (this.commonButtons.state != commonButtons.eState.none)
			{
				this.commonButtons.show(commonButtons.eState.none);
				this.commonButtons.showState();
			}
			SelectDialogHide();
			HeaderBarLayerDown();
			this.shortcutBar.hide();
			this.telopBar.hide();
		}
		// Needs baseUnit to be set, since loading dereferences its MstUnitData.
		this.loading();
		this.Phase = ePhase.load;
	}


	//! @brief 武器ベースカード
	public pot.UsrUnitData baseUnit;

	//! @brief レベル上げる武器のindex
	public pot.UsrUnitData levelupUnit;

	//! @brief 素材の武器リスト
	public List<pot.UsrUnitData> mateUnit = new List<pot.UsrUnitData>();
	protected int mateMax = 5;

	private bool composeFlag = true;
	public bool ComposeFlag
	{
		get
		{
			return composeFlag;
		}
		set
		{
			composeFlag = value;
		}
	}

	//! @brief ロード開始
	protected override bool onLoad()
	{
		// Queues card resources for every unit returned by GetUnitBox(0) and starts the loader
		// coroutine; onLoading reports completion once RuntimeData.isLoading turns false.
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			fader.fadeOut();
		}

		List<pot.UsrUnitData> dataList = pot.UsrData.GetUnitBox(0);
		foreach (pot.UsrUnitData data in dataList)
		{
			RuntimeData.requestLoadCard(data.MstUnitData);
		}
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}

	protected override bool onLoading()
	{
		return RuntimeData.isLoading==false;
	}

	private void loading()
	{
		// Queues the unit, doll, voice and "_name" bundle for the base unit, then starts one
		// loader coroutine for all of them.
		RuntimeData.requestLoadUnit(baseUnit.MstUnitData);
		RuntimeData.requestLoadDoll(baseUnit.MstUnitData);
		RuntimeData.requestLoadVoice(baseUnit.MstUnitData);
		RuntimeData.requestLoadBundle(baseUnit.MstUnitData.ResName + "_name");
		StartCoroutine(RuntimeData.loadResource());
	}

	//! @brief ロード完了時の初期化処理
	protected override bool onInit()
	{
		root.telopBar.Text = pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.DollEnhance).Sentence;

		SceneBase.BGM("08_Doll");

		// Builds the tutorial units locally from tutorialUserUnitID instead of reading the
		// player's box.
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			// チュートリアル用
			tutorial_deck = new pot.UsrDeckData(0);
			tutorial_unit = new List<pot.UsrUnitData>();

			int unit_id = 0;
			foreach (int _unitId in tutorialUserUnitID)
			{
				pot.MstUnitData mst = pot.MstData.GetUnit(_unitId);
				CharaParameter par = new CharaParameter();
				// Every tutorial unit is built from its master data with the argument 1.
				par = new CharaParameter(mst, 1);
				pot.UsrUnitData _usrUnitData = new pot.UsrUnitData(par, 1, 0);
				// UnitIDs are assigned in array order, so the eight units get IDs 0 to 7.
				_usrUnitData.UnitID = unit_id++;
				tutorial_unit.Add(_usrUnitData);
			}

			// 戦闘部隊設定
			unit_id = 0;
			// With two IDs, slot 0 gets tutorial_unit[4] and slot 1 gets tutorial_unit[5].
			foreach (int _unitId in tutorialFirstPartyUnitID)
			{
				tutorial_deck.setUnit(unit_id, tutorial_unit[4 + unit_id]);
				unit_id++;
			}
		}

		// The button starts from the saved sort mode; onUpdate later copies the dialog's result
		// back into both the button and LocalSettings.
		sortButton.mode = (int)pot.UsrData.LocalSettings.UsrCardSortMode;
		sortButton.onTapedEvent = (Control sender, int a, int b) =>
		{
			// Sorting is blocked during the tutorial, and the null check keeps it to one sort
			// dialog at a time.
			if (pot.UsrData.LocalSettings.isTutorial) { return; }
			//------------------------------------------------
			// ソートダイアログ
			if (sortDialog == null)
			{
				sortDialog = SortDialog.show(sortDialogPrefab, (SortDialog.eResult)sortButton.mode);
				sortDialog.gameObject.transform.parent = this.gameObject.transform;
			}
		};
			


		// The enhance dialog starts empty; SetMateUnit fills its material list later.
		enhance_select_dialog.Init(EnhanceSelectDialog.eCond.empty);
		// ダイアログのためのイベント
		enhance_select_dialog.onCardTaped = new Control.Event(onTapedCardButton);
		enhance_select_dialog.onEnhanceTaped = new Control.Event(onTapedEnhanceButton);

		// レベルアップボタン
		if (level_up_button != null)
		{
			// Raises the base unit's Level by one per tap unless isLevelMax, then redraws the
			// status layout with the new level.
			level_up_button.onTapedEvent = delegate(Control sendr, int a, int b)
			{
				if (dollstatusEnhance != null && baseUnit != null)
				{
					if (baseUnit == null || baseUnit.isLevelMax)
					{
						// レベル最大
					}
					else
					{
						baseUnit.Level++;
					}
					dollstatusEnhance.init(baseUnit);
				}
			};
		}

		// 戻ってきた時用
		if (temp_BaseUnit != null)
		{
			// Looks the saved base up by UnitID in the current unit list so baseUnit points at the
			// live entry; if nothing matches, baseUnit keeps its current value.
			foreach (pot.UsrUnitData unit2 in pot.UsrData.Unit.Data)
			{
				if (unit2 == null) { continue; }
				if (temp_BaseUnit.UnitID == unit2.UnitID)
				{
					baseUnit = unit2;
				}
			}
			temp_BaseUnit = null;
		}

		// The saved list is taken over as is; SetMateUnit always stores a fresh copy in
		// temp_MateUnit, so nothing else shares it.
		if (temp_MateUnit != null)
		{
			mateUnit = temp_MateUnit;
			temp_MateUnit = null;
		}

		// This runs after the base unit is restored because the stay_change path calls LoadStart,
		// which needs baseUnit.
		if (init_phase != ePhase.init)
		{
			switch (init_phase)
			{
			case ePhase.stay_change:
				{
					// Starts straight on the main screen through a load, showing only the back
					// button.
					this.LoadStart(ePhase.stay_change);
					this.commonButtons.showBackButtonOnly();
					shortcutBar.hide();
					telopBar.hide();
					break;
				}
			default:
				// Any other start phase is entered directly, so its entry actions in the Phase
				// setter do not run.
				_phase = init_phase;
				break;
			}
			init_phase = ePhase.init;
		}

		// Moves the header bar and all of its children onto this screen's layer.
		GameObjectCommon.ChildLayerUnifyAll(headerBar.gameObject, this.gameObject.layer);

		if (pot.UsrData.LocalSettings.isTutorial)
		{
			// Setting step1 opens the tutorial overlay and turns on isTutorial_3, so
			// TutorialUpdate_3 starts running each frame.
			TutorialStep3 = Tutorial3Phase.step1;
		}

		return true;
	}


	//! @brief Update
	protected override bool onUpdate()
	{
		// チュートリアル更新
		if (isTutorial_3) { TutorialUpdate_3(); }

		// ソートダイアログの結果を反映
		if (sortDialog != null && sortDialog.isEnd)
		{
			// The sort result is applied to whichever selection dialog matches the current phase
			// and saved to LocalSettings, and then the dialog is destroyed.
			if(sortButton!=null)
			{
				sortButton.mode = (int)sortDialog.result;
			}

			if (_phase == ePhase.base_select)
			{
				enhance_base_select_dialog.UnitBox.sort(sortDialog.result);
			}
			else if (_phase == ePhase.material_select)
			{
				enhance_material_select_dialog.UnitBox.sort(sortDialog.result);
			}

			pot.UsrData.LocalSettings.UsrCardSortMode = sortDialog.result;

			// ソートダイアログを消す
			sortDialog.destroy();
			sortDialog = null;
		}

		switch (_phase)
		{
		// The first frame after init starts the base selection screen.
		case ePhase.init:
			// 初期化
			Phase = ePhase.base_select_change;
			break;

		case ePhase.base_select_change:
			// ベース選択フェーズ
			doBaseSelectChange();
			break;
		case ePhase.base_select:
			break;

		case ePhase.stay_change:
			doStayChange();
			break;

		case ePhase.stay:
			break;


		case ePhase.material_select_change:
			// 素材選択フェーズ
			doMaterialSelectChange();
			break;
		case ePhase.material_select:
			break;

		case ePhase.rare_doll_check:
			RareDollCheck();
			break;
		case ePhase.coin_warning:
			CoinWarning();
			break;
		case ePhase.warning:
			break;
		case ePhase.load:
			doLoading();
			break;
		case ePhase.wait:
			break;
		case ePhase.complete:
			// Called every frame while the phase is complete.
			fadeToEnd("ui_enhance_result");
			break;
		case ePhase.error:
			// A failed enhance request returns to the main screen on the next frame, which also
			// clears tapedEnhanceButtoAlready.
			Phase = ePhase.stay;
			break;
		}

		// The back button is hidden every frame in the tutorial, so layout code cannot show it
		// again.
		if(pot.UsrData.LocalSettings.isTutorial)
		{
			this.commonButtons.backButton.gameObject.SetActive(false);
		}

		return base.onUpdate();
	}

	private void doBaseSelectChange()
	{
		// Waits until the fade-out covers the screen before swapping dialogs.
		if (fader.isCoverd == false)
		{ return; }
		this.BaseSelectSceneCreate();
		return;
	}

	/// <summary>
	/// ベース選択画面
	/// </summary>
	private void BaseSelectSceneCreate()
	{
		// A base dialog still referenced is destroyed before a new one is made.
		if (enhance_base_select_dialog != null)
		{
			GameObject.Destroy(enhance_base_select_dialog.gameObject);
			enhance_base_select_dialog = null;
		}

		DollStatusHide();
		enhance_base_select_dialog = enhanceBaseSelectDialog.DialogCreate(enhanceBaseSelectDialogPrefab);
		enhance_base_select_dialog.transform.parent = this.transform.root;
		enhance_base_select_dialog.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		enhance_base_select_dialog.onSelectCardEvent = new unitBox.CardEvent(baseSelectDialog_CardEvent);
		enhance_base_select_dialog.onCancelEvent = new cardSelectDialog.CANCEL_EVENT(cardSelectDialog_Cancel);
		enhance_base_select_dialog.onOkButtonTapedEvent = onOkButtonTapedEvent;
		// Shows the unit count against the box size, e.g. 37 units in a box of 100 reads "37/100".
		enhance_base_select_dialog.DollboxPlate.text = string.Format("{0}/{1}", pot.UsrData.Unit.Data.Count, pot.UsrData.Status.MainboxSize);

		// In the tutorial the dialog gets the local tutorial units, and units from
		// SingleSelect_GrayedUnitCheckEvent are shown as not selectable.
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			// チュートリアル用
			enhance_base_select_dialog.tutorial_list = tutorial_unit;
		}
		//強化元にできないカードを選択不可にする
		enhance_base_select_dialog.show(0,SingleSelect_GrayedUnitCheckEvent);

		//素材の武器もリセットしておく
		MateUnitClear();
		enhance_select_dialog.Hide();

		// Materials were cleared just above, so every base selection starts with an empty material
		// list.
		this.Phase = ePhase.base_select;
		this.fader.fadeIn();
	}


	/// <summary>
	/// ベース選択時の決定
	/// </summary>
	public bool onOkButtonTapedEvent(pot.UsrUnitData unit_data)
	{
		// In the tutorial the OK tap is accepted only at sub-step 5 (step5), where the flag it
		// sets is consumed by Tutorial3_FunctionStep5; returning false rejects the tap.
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			if (pot.UsrData.LocalSettings.TutorialSubStep == 5)
			{
				root.isTutorialTap = true;
			}
			else
			{
				return false;
			}
		}

		// The base is saved to temp_BaseUnit before loading its resources and moving to the main
		// screen.
		SetBaseUnit(unit_data);
		LoadStart(ui_dollmenu_enhance.ePhase.stay_change);

		return true;
	}


	/// <summary>
	/// ベース武器を選択する
	/// </summary>
	/// <param name="idCard"></param>
	/// <param name="objCard"></param>
	private void baseSelectDialog_CardEvent(long idCard, unitBoxCard objCard)
	{
		// Records the tapped card as the base and closes the selection dialogs, without starting a
		// load.
		SetBaseUnit(objCard.UnitData);
		SelectDialogHide();
	}


	/// <summary>
	/// ベース選択キャンセル
	/// </summary>
	private void cardSelectDialog_Cancel()
	{
		// Ignored in the tutorial; with the top menu open it closes the menu, otherwise it leaves
		// this screen.
		if (pot.UsrData.LocalSettings.isTutorial) { return ; }
		if (ui_root.instance.topMenu)
		{
			ui_root.instance.hideMenu();
			shortcutBar.selected = ShortcutBar.eItem.none;
		}
		else
		{
			SelectDialogHide();
			this.fadeToBack();
		}
	}

	/// <summary>
	/// ベース武器選択できなくする条件
	/// </summary>
	/// <returns></returns>
	List<pot.UsrUnitData> SingleSelect_GrayedUnitCheckEvent()
	{
		// A unit that is both at max level and of the dorry type is added twice; duplicates are
		// harmless if the caller only checks membership.
		List<pot.UsrUnitData> list = new List<pot.UsrUnitData>();

		// 最大レベルの武具
		foreach (pot.UsrUnitData unit in pot.UsrData.Unit.Data)
		{
			if (unit == null) { continue; }
			if (unit.isLevelMax == false) { continue; }
			list.Add(unit);
        }
		// 特別な人形
		foreach (pot.UsrUnitData unit in pot.UsrData.Unit.Data)
		{
			if (unit == null) { continue; }
			if (unit.MstUnitData.DollType != pot.DollAttackType.dorry) { continue; }
			list.Add(unit);
		}

        return list;
	}


	/// <summary>
	/// The main screen is shown only once the fade fully covers the old dialog.
	/// </summary>
	private void doStayChange()
	{
		if (fader.isCoverd == false)
		{ return; }

		DollStatusShow();
		enhance_select_dialog.Show();

		this.fader.fadeIn();
		this.Phase = ePhase.stay;
	}

	/// <summary>
	/// Fills the status layout from baseUnit, so baseUnit has to be set; the shortcut and telop
	/// bars end up hidden and the header bar is raised.
	/// </summary>
	private void DollStatusShow()
	{
		this.dollstatusEnhance.init(baseUnit);
		this.dollstatusEnhance.gameObject.SetActive(true);

		shortcutBar.show();
		telopBar.show();

		this.commonButtons.hide();
		headerBar.hide();
		headerBar.LayerUp();

		this.shortcutBar.hide();
		this.telopBar.hide();
	}
	/// <summary>
	/// Brings back the common buttons in doll_strengthen mode and the bars the status view hid.
	/// </summary>
	private void DollStatusHide()
	{
		this.dollstatusEnhance.gameObject.SetActive(false);

		this.commonButtons.show(commonButtons.eState.doll_strengthen);
		headerBar.show();
		shortcutBar.show();
		telopBar.show();
	}

	/// <summary>
	/// 素材武器選択ボタンタッチでダイアログ表示
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="id"></param>
	/// <param name="status"></param>
	private void onTapedCardButton(Control sender, int id, int status)
	{
		// In the tutorial only the card button with id 1 at sub-step 9 is accepted; outside the
		// tutorial, taps are ignored while the rare-doll warning is open.
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			if (id == 1 && pot.UsrData.LocalSettings.TutorialSubStep == 9)
			{
				root.isTutorialTap = true;
			}
			else
			{
				return;
			}
		}

		if (_phase == ePhase.rare_doll_check)
		{
			return;
		}

		this.Phase = ePhase.material_select_change;
	}

	/// <summary>
	/// 強化するボタンタッチ
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="id"></param>
	/// <param name="status"></param>
	private void onTapedEnhanceButton(Control sender, int id, int status)
	{
		// In the tutorial only sub-step 22 is accepted, and the base, material and coin checks are
		// skipped because Compose uses the tutorial units.
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			if (pot.UsrData.LocalSettings.TutorialSubStep == 22)
			{
				root.isTutorialTap = true;
			}
			else
			{
				return;
			}
		}
		else
		{
			// Outside the tutorial an enhance needs a base and at least one material, and
			// SpendCoin may not exceed the player's coins, e.g. 1200 against 1000 opens the coin
			// warning.
			if (baseUnit == null || mateUnit.Count == 0)
			{
				return;
			}
			if(enhance_select_dialog.SpendCoin>pot.UsrData.Status.Coin)
			{
				Phase = ePhase.coin_warning;
				return;
			}
		}

		// From here until the next stay phase, further taps do nothing.
		if (tapedEnhanceButtoAlready) { return; }
		tapedEnhanceButtoAlready = true;

		// Null slots are skipped; any material of rarity SR or higher sets rare3, e.g. materials R
		// and SR lead to the warning.
		int matCount = 0;
		bool rare3 = false;
		foreach (pot.UsrUnitData mate in mateUnit)
		{
			if (mate != null)
			{
				matCount++;
				if (mate.MstUnitData.Rarity >= pot.Rarity.SR)
				{
					rare3 = true;
				}
			}
		}
		// If no non-null material remains, nothing is sent.
		if (matCount <= 0)
		{
			return;
		}

		// A high-rarity material asks the player first; RareDollCheck calls Compose only on yes.
		if (rare3)
		{
			this.Phase = ePhase.rare_doll_check;
		}
		else
		{
			this.Compose();
		}
	}

	/// <summary>
	/// まとめて合成送信
	/// </summary>
	protected void Compose()
	{
		// Enters wait before sending so onUpdate does nothing more until the result arrives.
		this.Phase = ePhase.wait;

		List<long> ids = new List<long>();
		foreach (pot.UsrUnitData mate in mateUnit)
		{
			if (mate != null)
			{
				ids.Add(mate.UnitID);
			}
		}
		// The tutorial enhance goes through unitEnhanceTutorial with tutorial_unit[4] and moves on
		// to complete at once, without waiting for a status.
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			pot.UsrData.unitEnhanceTutorial(
				ids.ToArray(), tutorial_unit[4]);
			this.Phase = ePhase.complete;
		}
		else
		{
			pot.UsrData.unitEnhance(
				baseUnit.UnitID, ids.ToArray(),
				delegate(int status, object result, object usr_data)
				{
					// The callback sets the phase: status 1 means success and leads to the result
					// scene, any other value leads to error.
					if (status == 1)
					{
						this.Phase = ePhase.complete;
					}
					else
					{
						this.Phase = ePhase.error;
					}
				},
				null);
		}
	}

	/// <summary>
	/// 素材選択画面
	/// </summary>
	private void doMaterialSelectChange()
	{
		// Waits for full cover, like doBaseSelectChange.
		if (fader.isCoverd == false)
		{ return; }
		this.MaterialSelectSceneCreate();
		return;
	}
	private void MaterialSelectSceneCreate()
	{
		DollStatusHide();

		if (enhance_material_select_dialog != null)
		{
			GameObject.Destroy(enhance_material_select_dialog.gameObject);
			enhance_material_select_dialog = null;
		}

		// A material dialog still referenced is destroyed before a new one is made; the dialog is
		// given baseUnit.
		enhance_material_select_dialog = enhanceMaterialSelectDialog.DialogCreate(enhanceMaterialSelectDialogPrefab);
		enhance_material_select_dialog.transform.parent = this.transform.root;
		enhance_material_select_dialog.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		enhance_material_select_dialog.onSelectCardEvent = new unitBox.CardEvent(MaterialSelectDialog_CardEvent);
		enhance_material_select_dialog.onCancelEvent = new cardSelectDialog.CANCEL_EVENT(MaterialCardSelectDialog_Cancel);
		enhance_material_select_dialog.onOkButtonTapedEvent = onMaterialOkButtonTapedEvent;
		enhance_material_select_dialog.baseUnit = baseUnit;

		enhance_material_select_dialog.DollboxPlate.text = string.Format("{0}/{1}", pot.UsrData.Unit.Data.Count, pot.UsrData.Status.MainboxSize);

		if (pot.UsrData.LocalSettings.isTutorial)
		{
			// チュートリアル用
			enhance_material_select_dialog.tutorial_list = tutorial_unit;
		}
		// The current materials are passed in as the starting selection, and units from
		// MaterialSelect_GrayedUnitCheckEvent are shown as not selectable.
		enhance_material_select_dialog.show(0, MaterialSelect_GrayedUnitCheckEvent , mateUnit);

		enhance_select_dialog.Hide();

		this.Phase = ePhase.material_select;
		this.fader.fadeIn();
	}


	/// <summary>
	/// 素材武器選択時の決定
	/// </summary>
	public void onMaterialOkButtonTapedEvent(List<pot.UsrUnitData> unit_data)
	{
		// In the tutorial this is accepted only at sub-step 19; the chosen list is copied into
		// mateUnit and the screen returns to the main view through a load.
		if (pot.UsrData.LocalSettings.isTutorial)
		{
			if (pot.UsrData.LocalSettings.TutorialSubStep == 19)
			{
				root.isTutorialTap = true;
			}
			else
			{
				return;
			}
		}

		SetMateUnit(unit_data);
		LoadStart(ui_dollmenu_enhance.ePhase.stay_change);
	}


	/// <summary>
	/// すべて外すボタンの仮入力用 mateUnitを空にする
	/// </summary>
	public void onMaterialSetEvent(List<pot.UsrUnitData> unit_data)
	{
		// Copies the list and updates the enhance dialog without leaving the material screen.
		SetMateUnit(unit_data);
	}

	/// <summary>
	/// ベース武器を選択する
	/// </summary>
	/// <param name="idCard"></param>
	/// <param name="objCard"></param>
	private void MaterialSelectDialog_CardEvent(long idCard, unitBoxCard objCard)
	{
		SetBaseUnit(objCard.UnitData);
		SelectDialogHide();
	}

	/// <summary>
	/// ベース武器選択画面から素材武器選択画面までのCancelの動き
	/// </summary>
	private void MaterialCardSelectDialog_Cancel()
	{
		// With the top menu open it closes the menu; otherwise it closes the dialogs and returns
		// to the main screen through a load, keeping the materials already set.
		if (ui_root.instance.topMenu)
		{
			ui_root.instance.hideMenu();
			shortcutBar.selected = ShortcutBar.eItem.none;
		}
		else
		{
			SelectDialogHide();
			LoadStart(ui_dollmenu_enhance.ePhase.stay_change);
		}
    }

    /// <summary>
    /// The base unit, every favorite and every unit placed in any deck cannot be chosen as
    /// material.
    /// </summary>
    List<pot.UsrUnitData> MaterialSelect_GrayedUnitCheckEvent()
    {
        List<pot.UsrUnitData> list = new List<pot.UsrUnitData>();
        list.Add(baseUnit);
        foreach (pot.UsrUnitData unit in pot.UsrData.Unit.Data)
        {
            if (unit.Favorite == false)
            {
                continue;
            }
            list.Add(unit);
        }
        foreach (pot.UsrDeckData deck in pot.UsrData.Deck.Data)
        {
            foreach (pot.UsrUnitData unit in deck.Units)
            {
                list.Add(unit);
            }
        }
        return list;
    }

	/// <summary>
	/// Polled every frame in rare_doll_check; only yes and no change the phase, and the dialog is
	/// destroyed once it has ended.
	/// </summary>
	public void RareDollCheck()
	{
		if (rare_doll_dialog == null) { return; }
		
		if (rare_doll_dialog.isEnd)
		{
			switch (rare_doll_dialog.result)
			{
			case CommonDialog.eResult.yes:
				Compose();
				break;
			case CommonDialog.eResult.no:
				this.Phase = ePhase.stay;
				break;
			}
			rare_doll_dialog.destroy();
			rare_doll_dialog = null;
		}
	}

	/// <summary>
	/// Any result returns to stay, which also allows the enhance button to be tapped again.
	/// </summary>
	public void CoinWarning()
	{
		if (rare_doll_dialog == null) { return; }
		
		if (rare_doll_dialog.isEnd)
		{
			this.Phase = ePhase.stay;
			rare_doll_dialog.destroy();
			rare_doll_dialog = null;
		}
    }

	/// <summary>
	/// Polled in the load phase; moves to the phase LoadStart stored once resources are ready.
	/// </summary>
	public void doLoading()
	{
		if (!RuntimeData.isLoading)
		{
			this.Phase = loading_next;
		}
	}

	//! @brief ベースのユニットをセット
	private void SetBaseUnit(pot.UsrUnitData unit_data)
	{
		// Also stored in the static field so onInit can restore the base when this screen is built
		// again.
		baseUnit = unit_data;
		temp_BaseUnit = baseUnit;

	}


	//! @brief 素材のユニットをセット
	private void SetMateUnit(List<pot.UsrUnitData> unit_list)
	{
		// A copy is stored, so later changes to the caller's list do not affect mateUnit.
		mateUnit = new List<pot.UsrUnitData>(unit_list);
		//タッチボタンの有効素材リストもセットする
		enhance_select_dialog.SetUnitList(mateUnit,baseUnit);
		// A second copy goes to the static field for onInit to restore.
		temp_MateUnit = new List<pot.UsrUnitData>(mateUnit);
	}

	//! @brief 素材のユニットをセットして戻る
	private void MateUnitClear()
	{
		// SetMateUnit replaces mateUnit with a fresh empty list and sends it to the enhance
		// dialog.
		mateUnit.Clear();
		SetMateUnit(mateUnit);
	}

	/// <summary>
	/// ベース、素材選択ダイアログを片付ける
	/// </summary>
	public void SelectDialogHide()
	{
		// Calls hide and drops the references; the next Create call builds a new dialog.
		if (enhance_base_select_dialog != null)
		{
			enhance_base_select_dialog.hide();
			enhance_base_select_dialog = null;
		}
		if (this.enhance_material_select_dialog != null)
		{
			this.enhance_material_select_dialog.hide();
			this.enhance_material_select_dialog = null;
		}
	}


	/// <summary>
	/// ベース、素材選択ダイアログの変換リストチェック
	/// </summary>
	public void SelectDialogConversionChk()
	{
		// Refreshes whichever selection dialog is open; the material dialog also gets a recomputed
		// unselectable list, since favorites or decks may have changed.
		if (enhance_base_select_dialog != null)
		{
			enhance_base_select_dialog.ConversionChk();
		}
		if (enhance_material_select_dialog != null)
		{
			enhance_material_select_dialog.ConversionChk();
			enhance_material_select_dialog.GrayedListUpdate(MaterialSelect_GrayedUnitCheckEvent());
		}
	}

	/// <summary>
	/// Back is ignored in the tutorial; from the main screen it returns to base selection, from
	/// material selection to the main screen, and anything else goes to the base class.
	/// </summary>
	public override void onBackTaped()
	{
		if (pot.UsrData.LocalSettings.isTutorial) { return; }

		switch (_phase)
		{
		case ePhase.stay:
			Phase = ePhase.base_select_change;
			break;
		case ePhase.material_select:
			this.LoadStart(ui_dollmenu_enhance.ePhase.stay_change);
			break;
		default:
			base.onBackTaped();
			break;
		}
	}


	public override bool onFocus(bool value)
	{
		// Refreshes the open selection dialogs when this screen regains focus.
		if (value)
		{
			// 図鑑から戻ってきて画面更新
			SelectDialogConversionChk();
		}
		return base.onFocus(value);
	}


	/// <summary>
	/// Each assignment runs that step's setup once and records the step number in
	/// LocalSettings.TutorialSubStep, which the tap handlers compare against.
	/// </summary>
	private Tutorial3Phase TutorialStep3
	{
		set
		{
			tutorialStep3 = value;

			switch (tutorialStep3)
			{
			// Step 1 links the tutorial overlay to this screen and opens it; the other steps call
			// into tutorial_scene_3_5, so it must already be set.
			case Tutorial3Phase.step1:
				// ステップ１
				isTutorial_3 = true;
				newtutorial_3_5.ui_dollmenu_enhance = this;
				root.showMenu("newtutorial_3_5");
				break;
			case Tutorial3Phase.step2:
				tutorial_scene_3_5.Step2Init();
				break;
			case Tutorial3Phase.step3:
				tutorial_scene_3_5.Step3Init();
				break;
			case Tutorial3Phase.step4:
				tutorial_scene_3_5.Step4Init();
				break;
			case Tutorial3Phase.step5:
				tutorial_scene_3_5.Step5Init();
				break;
			case Tutorial3Phase.step6:
				tutorial_scene_3_5.Step6Init();
				break;
			case Tutorial3Phase.step7:
				tutorial_scene_3_5.Step7Init();
				break;
			case Tutorial3Phase.step8:
				tutorial_scene_3_5.Step8Init();
				break;
			case Tutorial3Phase.step9:
				tutorial_scene_3_5.Step9Init();
				break;
			case Tutorial3Phase.step10:
				tutorial_scene_3_5.Step10Init();
				break;
			case Tutorial3Phase.step11:
				tutorial_scene_3_5.Step11Init();
				break;
			case Tutorial3Phase.step12:
				tutorial_scene_3_5.Step12Init();
				break;
			case Tutorial3Phase.step13:
				tutorial_scene_3_5.Step13Init();
				break;
			case Tutorial3Phase.step14:
				tutorial_scene_3_5.Step14Init();
				break;
			case Tutorial3Phase.step15:
				tutorial_scene_3_5.Step15Init();
				break;
			case Tutorial3Phase.step16:
				tutorial_scene_3_5.Step16Init();
				break;
			case Tutorial3Phase.step17:
				tutorial_scene_3_5.Step17Init();
				break;
			case Tutorial3Phase.step18:
				tutorial_scene_3_5.Step18Init();
				break;
			case Tutorial3Phase.step19:
				tutorial_scene_3_5.Step19Init();
				break;
			case Tutorial3Phase.step20:
				tutorial_scene_3_5.Step20Init();
				break;
			case Tutorial3Phase.step21:
				tutorial_scene_3_5.Step21Init();
				break;
			case Tutorial3Phase.step22:
				tutorial_scene_3_5.Step22Init();
				break;
			case Tutorial3Phase.step23:
				tutorial_scene_3_5.Step23Init();
				break;
			}

			// Stored as the raw enum value, e.g. step19 is saved as 19.
			pot.UsrData.LocalSettings.TutorialSubStep = (int)value;
		}
	}

	/// <summary>
	/// Runs every frame while isTutorial_3 is set: it first updates the tutorial overlay, then runs
	/// the current step's check.
	/// </summary>
	private void TutorialUpdate_3()
	{
		switch (tutorialStep3)
		{
		case Tutorial3Phase._none:
			break;

		default:
			if (tutorial_scene_3_5 != null)
			{
				tutorial_scene_3_5.doUpdate();
			}
			break;
		}


		switch (tutorialStep3)
		{
		case Tutorial3Phase._none:
			// チュートリアル3-5をしていない！
			break;

		case Tutorial3Phase.step1:
			// ステップ１
			Tutorial3_FunctionStep1();
			break;
		case Tutorial3Phase.step2:
			// ステップ演出・(googleだけぽち抜き小タップ)
			Tutorial3_FunctionStep2();
			break;
		case Tutorial3Phase.step3:
			// ステップ3
			Tutorial3_FunctionStep3();
			break;
		case Tutorial3Phase.step4:
			// ステップ4
			Tutorial3_FunctionStep4();
			break;
		case Tutorial3Phase.step5:
			// ステップ5
			Tutorial3_FunctionStep5();
			break;
		case Tutorial3Phase.step6:
			// ステップ演出・(googleだけぽち抜き小タップ)
			Tutorial3_FunctionStep6();
			break;
		case Tutorial3Phase.step7:
			// ステップ7
			Tutorial3_FunctionStep7();
			break;
		case Tutorial3Phase.step8:
			// ステップ8
			Tutorial3_FunctionStep8();
			break;
		case Tutorial3Phase.step9:
			// ステップ9
			Tutorial3_FunctionStep9();
			break;
		case Tutorial3Phase.step10:
			// ステップ演出・(googleだけぽち抜き小タップ)
			Tutorial3_FunctionStep10();
			break;
		case Tutorial3Phase.step11:
			// ステップ11
			Tutorial3_FunctionStep11();
			break;
		case Tutorial3Phase.step12:
			// ステップ12
			Tutorial3_FunctionStep12();
			break;
		case Tutorial3Phase.step13:
			// ステップ13
			Tutorial3_FunctionStep13();
			break;
		case Tutorial3Phase.step14:
			// ステップ14
			Tutorial3_FunctionStep14();
			break;
		case Tutorial3Phase.step15:
			// ステップ15
			Tutorial3_FunctionStep15();
			break;
		case Tutorial3Phase.step16:
			// ステップ16
			Tutorial3_FunctionStep16();
			break;
		case Tutorial3Phase.step17:
			// ステップ演出・(googleだけぽち抜き小タップ)
			Tutorial3_FunctionStep17();
			break;
		case Tutorial3Phase.step18:
			// ステップ18
			Tutorial3_FunctionStep18();
			break;
		case Tutorial3Phase.step19:
			// ステップ19
			Tutorial3_FunctionStep19();
			break;
		case Tutorial3Phase.step20:
			// ステップ演出・(googleだけぽち抜き小タップ)
			Tutorial3_FunctionStep20();
			break;

		case Tutorial3Phase.step21:
			// ステップ21
			Tutorial3_FunctionStep21();
			break;

		case Tutorial3Phase.step22:
			// ステップ22
			Tutorial3_FunctionStep22();
			break;

		case Tutorial3Phase.step23:
			// 未使用
			Tutorial3_FunctionStep23();
			break;
		}
	}

	// ステップ１
	private void Tutorial3_FunctionStep1()
	{
		// Advances on the first frame; the overlay is expected to call
		// Tutorial3_FunctionChangeStep to move to the next step.
		if (tutorial_scene_3_5 != null)
		{
			tutorial_scene_3_5.StepAdd();
		}
	}

	// 	ステップ２（演出）
	private void Tutorial3_FunctionStep2()
	{
		// Waits 0.5 seconds of frame time, then calls StepAdd each frame until the step changes;
		// the same pattern is used by steps 6, 10, 17 and 20.
		if (tutorial_wait >= 0.5f)
		{
			tutorial_scene_3_5.StepAdd();
		}
		else
		{
			tutorial_wait += Time.deltaTime;
		}
	}

	// 	ステップ３
	private void Tutorial3_FunctionStep3()
	{
		// 勝手にステップ進ませて大丈夫
	}

	// 	ステップ４
	private void Tutorial3_FunctionStep4()
	{
		// 勝手にステップ進ませて大丈夫
	}

	// 	ステップ５
	private void Tutorial3_FunctionStep5()
	{
		// Consumes the flag set by onOkButtonTapedEvent at sub-step 5 and moves to the next step,
		// so one tap advances only once.
		if (root.isTutorialTap)
		{
			root.isTutorialTap = false;
			tutorial_scene_3_5.StepAdd();
		}
	}

	// 	ステップ６（演出）
	private void Tutorial3_FunctionStep6()
	{
		if (tutorial_wait >= 0.5f)
		{
			tutorial_scene_3_5.StepAdd();
		}
		else
		{
			tutorial_wait += Time.deltaTime;
		}
	}

	// 	ステップ７
	private void Tutorial3_FunctionStep7()
	{
		// 勝手にステップ進ませて大丈夫
	}

	// 	ステップ８
	private void Tutorial3_FunctionStep8()
	{
		// 勝手にステップ進ませて大丈夫
	}

	// 	ステップ９
	private void Tutorial3_FunctionStep9()
	{
		// Consumes the flag set by the material card button at sub-step 9.
		if (root.isTutorialTap)
		{
			root.isTutorialTap = false;
			tutorial_scene_3_5.StepAdd();
		}
	}

	// 	ステップ10（演出）
	private void Tutorial3_FunctionStep10()
	{
		if (tutorial_wait >= 0.5f)
		{
			tutorial_scene_3_5.StepAdd();
		}
		else
		{
			tutorial_wait += Time.deltaTime;
		}
	}

	// 	ステップ11
	private void Tutorial3_FunctionStep11()
	{
		// 勝手にステップ進ませて大丈夫
	}

	// 	ステップ12
	private void Tutorial3_FunctionStep12()
	{
		// 勝手にステップ進ませて大丈夫
	}

	// 	ステップ13
	private void Tutorial3_FunctionStep13()
	{
		// Steps 13 to 16 wait for root.isTutorialTap to be set elsewhere and clear it before
		// advancing.
		if (root.isTutorialTap)
		{
			root.isTutorialTap = false;
			tutorial_scene_3_5.StepAdd();
		}
	}

	// 	ステップ14
	private void Tutorial3_FunctionStep14()
	{
		if (root.isTutorialTap)
		{
			root.isTutorialTap = false;
			tutorial_scene_3_5.StepAdd();
		}
	}

	// 	ステップ15
	private void Tutorial3_FunctionStep15()
	{
		if (root.isTutorialTap)
		{
			root.isTutorialTap = false;
			tutorial_scene_3_5.StepAdd();
		}
	}

	// 	ステップ16
	private void Tutorial3_FunctionStep16()
	{
		if (root.isTutorialTap)
		{
			root.isTutorialTap = false;
			tutorial_scene_3_5.StepAdd();
		}
	}

	// 	ステップ17（演出）
	private void Tutorial3_FunctionStep17()
	{
		if (tutorial_wait >= 0.5f)
		{
			tutorial_scene_3_5.StepAdd();
		}
		else
		{
			tutorial_wait += Time.deltaTime;
		}
	}

	// 	ステップ18
	private void Tutorial3_FunctionStep18()
	{
		// 勝手にステップ進ませて大丈夫
	}

	// 	ステップ19
	private void Tutorial3_FunctionStep19()
	{
		// Consumes the flag set by onMaterialOkButtonTapedEvent at sub-step 19.
		if (root.isTutorialTap)
		{
			root.isTutorialTap = false;
			tutorial_scene_3_5.StepAdd();
		}
	}

	// 	ステップ20　（演出・Googleだけぽち抜き巨大タップ）
	private void Tutorial3_FunctionStep20()
	{
		if (tutorial_wait >= 0.5f)
		{
			tutorial_scene_3_5.StepAdd();
		}
		else
		{
			tutorial_wait += Time.deltaTime;
		}
	}

	// 	ステップ21
	private void Tutorial3_FunctionStep21()
	{
		// 勝手にステップ進ませて大丈夫
	}

	// 	ステップ22
	private void Tutorial3_FunctionStep22()
	{
		// Consumes the flag set by the enhance button at sub-step 22; this ends tutorial updates
		// on this screen and destroys the overlay instead of advancing.
		if (root.isTutorialTap)
		{
			root.isTutorialTap = false;
			isTutorial_3 = false;
			tutorial_scene_3_5.SelfDestroy();
		}
	}

	// 	ステップ23（未使用）
	private void Tutorial3_FunctionStep23()
	{
		// 未使用
	}


	/// <summary>
	/// チュートリアル3-5のステップの変更
	/// </summary>
	/// <param name="step"></param>
	public void Tutorial3_FunctionChangeStep(newtutorial_3_5.TutorialPhase step)
	{
		// Maps the overlay's step values onto this screen's step handlers; unknown values do
		// nothing.
		switch (step)
		{
		case newtutorial_3_5.TutorialPhase.step1:
			// ステップ１
			Tutorial3_ChangeStep1();
			break;
		case newtutorial_3_5.TutorialPhase.step2:
			// ステップ演出・(googleだけぽち抜き小タップ)
			Tutorial3_ChangeStep2();
			break;
		case newtutorial_3_5.TutorialPhase.step3:
			// ステップ3
			Tutorial3_ChangeStep3();
			break;
		case newtutorial_3_5.TutorialPhase.step4:
			// ステップ4
			Tutorial3_ChangeStep4();
			break;
		case newtutorial_3_5.TutorialPhase.step5:
			// ステップ5
			Tutorial3_ChangeStep5();
			break;
		case newtutorial_3_5.TutorialPhase.step6:
			// ステップ6
			Tutorial3_ChangeStep6();
			break;
		case newtutorial_3_5.TutorialPhase.step7:
			// ステップ7
			Tutorial3_ChangeStep7();
			break;
		case newtutorial_3_5.TutorialPhase.step8:
			// ステップ8
			Tutorial3_ChangeStep8();
			break;
		case newtutorial_3_5.TutorialPhase.step9:
			// ステップ9
			Tutorial3_ChangeStep9();
			break;
		case newtutorial_3_5.TutorialPhase.step10:
			// ステップ10
			Tutorial3_ChangeStep10();
			break;
		case newtutorial_3_5.TutorialPhase.step11:
			// ステップ11
			Tutorial3_ChangeStep11();
			break;
		case newtutorial_3_5.TutorialPhase.step12:
			// ステップ12
			Tutorial3_ChangeStep12();
			break;
		case newtutorial_3_5.TutorialPhase.step13:
			// ステップ13
			Tutorial3_ChangeStep13();
			break;
		case newtutorial_3_5.TutorialPhase.step14:
			// ステップ14
			Tutorial3_ChangeStep14();
			break;
		case newtutorial_3_5.TutorialPhase.step15:
			// ステップ15
			Tutorial3_ChangeStep15();
			break;
		case newtutorial_3_5.TutorialPhase.step16:
			// ステップ16
			Tutorial3_ChangeStep16();
			break;
		case newtutorial_3_5.TutorialPhase.step17:
			// ステップ演出・(googleだけぽち抜き小タップ)
			Tutorial3_ChangeStep17();
			break;
		case newtutorial_3_5.TutorialPhase.step18:
			// ステップ18
			Tutorial3_ChangeStep18();
			break;
		case newtutorial_3_5.TutorialPhase.step19:
			// ステップ19
			Tutorial3_ChangeStep19();
			break;
		case newtutorial_3_5.TutorialPhase.step20:
			// ステップ演出・(googleだけぽち抜き小タップ)
			Tutorial3_ChangeStep20();
			break;
		case newtutorial_3_5.TutorialPhase.step21:
			// ステップ21
			Tutorial3_ChangeStep21();
			break;
		case newtutorial_3_5.TutorialPhase.step22:
			// ステップ22
			Tutorial3_ChangeStep22();
			break;
		case newtutorial_3_5.TutorialPhase.step23:
			// 使用しない
			Tutorial3_ChangeStep23();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Step 1 is entered from onInit, so nothing happens here.
	/// </summary>
	public void Tutorial3_ChangeStep1()
	{
	}

	// ステップ２（演出）
	public void Tutorial3_ChangeStep2()
	{
		// The timed steps reset tutorial_wait when entered so each wait starts again from 0.
		TutorialStep3 = Tutorial3Phase.step2;
		tutorial_wait = 0.0f;
	}

	// ステップ３（カード一覧）
	public void Tutorial3_ChangeStep3()
	{
		TutorialStep3 = Tutorial3Phase.step3;
	}

	// ステップ４（タッチしないと戻れない。装備管理画面）
	public void Tutorial3_ChangeStep4()
	{
		TutorialStep3 = Tutorial3Phase.step4;
	}

	// ステップ５（愛情度MAXの人形を選ぶ）
	public void Tutorial3_ChangeStep5()
	{
		TutorialStep3 = Tutorial3Phase.step5;
	}

	// ステップ６（演出）
	public void Tutorial3_ChangeStep6()
	{
		TutorialStep3 = Tutorial3Phase.step6;
		tutorial_wait = 0.0f;
	}

	// ステップ７（カード一覧）
	public void Tutorial3_ChangeStep7()
	{
		TutorialStep3 = Tutorial3Phase.step7;
	}

	// ステップ８（タッチしないと戻れない。装備管理画面）
	public void Tutorial3_ChangeStep8()
	{
		TutorialStep3 = Tutorial3Phase.step8;
	}

	// ステップ９（愛情度MAXの人形を選ぶ）
	public void Tutorial3_ChangeStep9()
	{
		TutorialStep3 = Tutorial3Phase.step9;
	}

	// ステップ10（演出）
	public void Tutorial3_ChangeStep10()
	{
		TutorialStep3 = Tutorial3Phase.step10;
		tutorial_wait = 0.0f;
	}

	// ステップ11（カード一覧）
	public void Tutorial3_ChangeStep11()
	{
		TutorialStep3 = Tutorial3Phase.step11;
	}

	// ステップ12（タッチしないと戻れない。装備管理画面）
	public void Tutorial3_ChangeStep12()
	{
		TutorialStep3 = Tutorial3Phase.step12;
	}

	// ステップ13（素材選択ボタン）
	public void Tutorial3_ChangeStep13()
	{
		TutorialStep3 = Tutorial3Phase.step13;
	}

	// ステップ14（素材選択ダイアログ・追加ボタン）
	public void Tutorial3_ChangeStep14()
	{
		TutorialStep3 = Tutorial3Phase.step14;
	}

	// ステップ15（素材ダイアログ・決定ボタン）
	public void Tutorial3_ChangeStep15()
	{
		TutorialStep3 = Tutorial3Phase.step15;
	}

	// ステップ16（素材選択ダイアログ・OKボタン）
	public void Tutorial3_ChangeStep16()
	{
		TutorialStep3 = Tutorial3Phase.step16;
	}

	// ステップ17（演出）
	public void Tutorial3_ChangeStep17()
	{
		TutorialStep3 = Tutorial3Phase.step17;
		tutorial_wait = 0.0f;
	}

	// ステップ18（強化画面）
	public void Tutorial3_ChangeStep18()
	{
		TutorialStep3 = Tutorial3Phase.step18;
	}

	// ステップ19（素材選択ダイアログ・強化ボタン）
	public void Tutorial3_ChangeStep19()
	{
		TutorialStep3 = Tutorial3Phase.step19;
	}

	// ステップ20（演出）
	public void Tutorial3_ChangeStep20()
	{
		TutorialStep3 = Tutorial3Phase.step20;
		tutorial_wait = 0.0f;
	}

	// ステップ21（強化リザルト）
	public void Tutorial3_ChangeStep21()
	{
		TutorialStep3 = Tutorial3Phase.step21;
	}

	// ステップ22（強化完了・OKボタン）
	public void Tutorial3_ChangeStep22()
	{
		TutorialStep3 = Tutorial3Phase.step22;
	}

	// ステップ23（未使用）
	public void Tutorial3_ChangeStep23()
	{
		// 未使用
		TutorialStep3 = Tutorial3Phase.step23;
	}

}
