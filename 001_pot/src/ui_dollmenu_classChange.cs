using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 人形メニュー クラスチェンジ: the base doll is picked in classChangeBaseSelectDialog, the
/// materials and coins of its class change show in ClassChangeMaterialDialog, and its OK sends the
/// class change and goes on to ui_classChange_result.
/// </summary>
public class ui_dollmenu_classChange : ui_template
{
	#region INSPECT
	[SerializeField]
	GameObject classChangeBaseSelectDialogPrefab;
	[SerializeField]
	ClassChangeMaterialDialog material_dialog;			//! @brief 素材ダイアログ
	[SerializeField]
	GameObject noCoinDialogPrefab;
	#endregion

	public enum ePhase
	{
		init,
		base_select,										//! @brief ベース選択フェーズ
		material,											//! @brief 素材確認フェーズ
		coin_warning,										//! @brief コイン不足時のワーニング
		wait,												//! @brief リクエストレスポンスを待つフェーズ
	}

	ePhase _phase = ePhase.init;
	classChangeBaseSelectDialog base_select_dialog;
	CommonDialog coin_dialog;

	//! @brief クラスチェンジするユニット
	pot.UsrUnitData baseUnit;

	/// <summary>
	/// The master unit that a unit changes into: the same attribute and number at the next rarity
	/// (the second digit of a master id); null for a unit that does not change.
	/// </summary>
	static pot.MstUnitData ClassChangeUnit(pot.MstUnitData mst)
	{
		return pot.MstData.GetUnit(mst.Id + 1000000);
	}

	protected override bool onLoad()
	{
		foreach (pot.UsrUnitData data in pot.UsrData.GetUnitBox(0))
		{
			RuntimeData.requestLoadCard(data.MstUnitData);
		}
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}

	protected override bool onLoading()
	{
		return RuntimeData.isLoading == false;
	}

	protected override bool onInit()
	{
		material_dialog.Init();
		material_dialog.onOkTaped = onTapedOkButton;
		material_dialog.Hide();
		return base.onInit();
	}

	protected override bool onUpdate()
	{
		switch (_phase)
		{
		case ePhase.init:
			BaseSelectCreate();
			break;
		case ePhase.coin_warning:
			// Any result from the coin warning returns to the materials.
			if (coin_dialog.isEnd)
			{
				coin_dialog.destroy();
				coin_dialog = null;
				_phase = ePhase.material;
			}
			break;
		}
		return base.onUpdate();
	}

	/// <summary>
	/// ベース選択画面
	/// </summary>
	void BaseSelectCreate()
	{
		material_dialog.Hide();

		base_select_dialog = classChangeBaseSelectDialog.DialogCreate(classChangeBaseSelectDialogPrefab);
		base_select_dialog.transform.parent = this.transform.root;
		base_select_dialog.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		base_select_dialog.onCancelEvent = new cardSelectDialog.CANCEL_EVENT(cardSelectDialog_Cancel);
		base_select_dialog.onOkButtonTapedEvent = onOkButtonTapedEvent;
		base_select_dialog.DollboxPlate.text = string.Format("{0}/{1}", pot.UsrData.Unit.Data.Count, pot.UsrData.Status.MainboxSize);
		//クラスチェンジできないカードを選択不可にする
		base_select_dialog.show(0, GrayedUnitCheckEvent);

		_phase = ePhase.base_select;
	}

	/// <summary>
	/// ベース選択時の決定: the materials and coins of the unit's class change
	/// </summary>
	public bool onOkButtonTapedEvent(pot.UsrUnitData unit_data)
	{
		if (unit_data == null)
		{
			return false;
		}
		baseUnit = unit_data;
		base_select_dialog.hide();
		base_select_dialog = null;

		material_dialog.InfoUpdate(baseUnit.MstUnitData.Rarity, baseUnit.MstUnitData.Zokusei);
		material_dialog.Show();
		_phase = ePhase.material;
		return true;
	}

	/// <summary>
	/// ベース選択キャンセル
	/// </summary>
	void cardSelectDialog_Cancel()
	{
		if (ui_root.instance.topMenu)
		{
			ui_root.instance.hideMenu();
			shortcutBar.selected = ShortcutBar.eItem.none;
		}
		else
		{
			base_select_dialog.hide();
			base_select_dialog = null;
			this.fadeToBack();
		}
	}

	/// <summary>
	/// Units that have no class change: no master unit to change into, or no materials.
	/// </summary>
	List<pot.UsrUnitData> GrayedUnitCheckEvent()
	{
		List<pot.UsrUnitData> list = new List<pot.UsrUnitData>();
		foreach (pot.UsrUnitData unit in pot.UsrData.Unit.Data)
		{
			if (unit == null) { continue; }
			if (ClassChangeUnit(unit.MstUnitData) != null
				&& pot.MstData.LibraryClassChangeMaterialData.GetAll(unit.MstUnitData.Rarity, unit.MstUnitData.Zokusei).Count > 0)
			{
				continue;
			}
			list.Add(unit);
		}
		return list;
	}

	/// <summary>
	/// 素材ダイアログのOK: it comes only when every material is held; the coins are checked here.
	/// </summary>
	void onTapedOkButton(Control sender, int id, int status)
	{
		if (_phase != ePhase.material)
		{
			return;
		}
		if (material_dialog.SpendCoin > pot.UsrData.Status.Coin)
		{
			coin_dialog = CommonDialog.show(noCoinDialogPrefab, pot.MstData.LibraryTextData["dt1502"]);
			coin_dialog.transform.parent = this.gameObject.transform;
			_phase = ePhase.coin_warning;
			return;
		}

		_phase = ePhase.wait;
		pot.UsrData.unitClassChange(baseUnit.UnitID,
			delegate(int result_status, object result, object usr_data)
			{
				if (result_status == 1)
				{
					fadeToEnd("ui_classChange_result");
				}
				else
				{
					_phase = ePhase.material;
				}
			},
			null);
	}

	public override void onBackTaped()
	{
		// From the materials, back returns to the base selection.
		switch (_phase)
		{
		case ePhase.material:
			BaseSelectCreate();
			break;
		default:
			base.onBackTaped();
			break;
		}
	}
}
