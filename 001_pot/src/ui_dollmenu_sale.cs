using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The doll sale menu (scene "ui_dollmenu_sale"): the player's dolls in a unitBox, where the
/// favourites and the dolls in a party are grayed and stay unpicked. A tap picks a doll or puts it
/// back, several at once, and priceText shows the total of their prices; the sale button asks in
/// SaleDialog, whose yes sells them (UsrData.unitSale) and shows the box without them.
/// CharaPrice is what a doll fetches in coins: the coin rate of its rarity times the coins of its
/// level, from the enhance coin tables (as StatusCalculate prices a doll that is fed to another).
/// </summary>
public class ui_dollmenu_sale : ui_template
{
	[SerializeField] private ui_material_select uiMaterialSelect;
	[SerializeField] private TextMesh priceText;
	[SerializeField] private GameObject saleDialogPrefab;

	private List<unitBoxCard> saleCard = new List<unitBoxCard>();
	private SaleDialog sale_dialog;

	public static int CharaPrice(MstUnitData unit, int level)
	{
		return (int)(MstData.LibraryEnhanceRarity.Get(unit.Rarity).RateCoin * MstData.LibraryEnhanceCoinSpend.Get(level).BaseCoin);
	}

	protected override bool onLoad()
	{
		foreach (UsrUnitData data in UsrData.GetUnitBox(0))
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
		uiMaterialSelect.CcCard = false;
		uiMaterialSelect.setUnitBoxEvent(card_onSelected, unitBox.DollSaleLineCards);
		uiMaterialSelect.setTapedEvent(sale_onTaped);
		priceText.text = "0";
		return base.onInit();
	}

	protected override bool onUpdate()
	{
		if (sale_dialog != null && sale_dialog.isEnd)
		{
			if (sale_dialog.result == (int)SaleDialog.eResult.yes)
			{
				sell();
			}
			sale_dialog.destroy();
			sale_dialog = null;
		}
		return base.onUpdate();
	}

	/// <summary>
	/// Picks the doll or puts it back; the picks are numbered in the order taken.
	/// </summary>
	void card_onSelected(long idCard, unitBoxCard objCard)
	{
		if (objCard.isSelect)
		{
			saleCard.Remove(objCard);
			objCard.SelectNumberHidden();
		}
		else
		{
			saleCard.Add(objCard);
		}
		int price = 0;
		for (int i = 0; i < saleCard.Count; i++)
		{
			saleCard[i].SelectNumberShow(i);
			price += CharaPrice(saleCard[i].UnitData.MstUnitData, saleCard[i].UnitData.Level);
		}
		priceText.text = price.ToString();
	}

	/// <summary>
	/// The sale button: SaleDialog asks, with the total price.
	/// </summary>
	void sale_onTaped(Control sender, int id, int status)
	{
		if (saleCard.Count < 1 || sale_dialog != null)
		{
			return;
		}
		GameObject obj = Instantiate(saleDialogPrefab) as GameObject;
		obj.transform.parent = this.transform;
		sale_dialog = obj.GetComponent<SaleDialog>();
		sale_dialog.text = priceText.text;
	}

	/// <summary>
	/// Sells the picked dolls; the server gives back the coins and the box, which is built again.
	/// </summary>
	void sell()
	{
		long[] ids = saleCard.ConvertAll(card => card.UnitData.UnitID).ToArray();
		UsrData.unitSale(ids,
			delegate(int result_status, object result, object usr_data)
			{
				if (result_status == 1)
				{
					saleCard.Clear();
					priceText.text = "0";
					uiMaterialSelect.showUnitBox();
					uiMaterialSelect.setUnitBoxEvent(card_onSelected, unitBox.DollSaleLineCards);
				}
			},
			null);
	}
}
