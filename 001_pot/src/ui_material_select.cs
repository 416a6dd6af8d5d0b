/*
 * Manages the unit box used to pick material cards. showUnitBox replaces the current box with a
 * fresh prefab instance and keeps its position, parent and layer. setUnitBoxEvent subscribes a tap
 * handler, shows the box and builds the grayed list. resetUnitBoxCard rebuilds that list and
 * applies it. The grayed list holds every favourite unit plus every unit in every deck, so a
 * favourite that also sits in a deck appears twice.
 */
using System.Collections.Generic;
using UnityEngine;
using pot;

public class ui_material_select : MonoBehaviour
{
	public unitBox unitBox;
	
	/// <summary>
	/// ボタン
	/// </summary>
	public Control[] bottons;
	
	/// <summary>
	/// 	ユニットボックス light.
	/// </summary>
	public GameObject unitBoxPrefab;

	/// <summary>
	/// Defaults to true and has a setter only; when it is false, setUnitBoxEvent hides the material
	/// card.
	/// </summary>
	private bool ccCard = true;

	public bool CcCard{
		set {ccCard = value;}
	}

	/// <summary>
	/// unitBoxを表示するメソッド
	/// </summary>
	/// <returns>The unit box.</returns>
	public void showUnitBox()
	{
		int layer = 0;
		Vector3 position = new Vector3();
		Transform parent = null;
		// With no existing box, the new one falls back to the zero position, a null parent and
		// layer 0.
		if (unitBox != null) position = unitBox.gameObject.transform.localPosition;
		if (unitBox != null)
		{
			parent = unitBox.gameObject.transform.parent;
			layer = unitBox.gameObject.layer;
			// The old box is destroyed and the field is cleared before the replacement is
			// assigned, so no caller sees the dying instance.
			Destroy(unitBox.gameObject);
			unitBox = null;
		}
		
		var obj = Instantiate(unitBoxPrefab, position, Quaternion.identity) as GameObject;
		obj.layer = layer;
		obj.transform.parent = parent;
		// Instantiate placed the object at position in world space; setting it again after
		// parenting restores the old local offset under the old parent.
		obj.transform.localPosition = position;
		unitBox = obj.GetComponent<unitBox>();
		unitBox.CCMaterialCardHide();
		unitBox.onStart();
	}
	
	/// <summary>
	/// UnitBoxのグレイカードのリセットメソッド
	/// </summary>
	/// <returns>The unit box card.</returns>
	public void resetUnitBoxCard()
	{
		
		List<UsrUnitData> cards = new List<UsrUnitData>();
		
		// Same selection as in setUnitBoxEvent: favourites first, then all deck units.
		foreach (UsrUnitData current in UsrData.Unit.Data)
		{
			if(current.Favorite == false){ continue; }
			cards.Add(current);
		}
		
		foreach (UsrDeckData current in UsrData.Deck.Data)
		{
			foreach (UsrUnitData currentUnit in current.Units)
			{
				cards.Add(currentUnit);
			}
		}

		unitBox.GrayedCardList = cards;
		unitBox.setGrayedCardList(true, cards);
	}
	
	/// <summary>
	/// ユニットボックスをセットとするメソッド
	/// </summary>
	/// <returns>The unit box event.</returns>
	public void setUnitBoxEvent(unitBox.CardEvent onTapedEvent, int line)
	{
		if (unitBox != null && !ccCard) {
			unitBox.CCMaterialCardHide();
		}
		// Uses +=, so each call adds another handler to the same box; calling twice makes one tap
		// fire both handlers.
		unitBox.onSelectCardEvent += onTapedEvent;//強化するためのタップイベントセット
		unitBox.showBoxMultiple(line, 0, SortDialog.eResult._none_, 4f); //ユニットボックスを表示する(unitBoxの並ぶのはlineで設定する)
		
		List<UsrUnitData> cards = new List<UsrUnitData>();
		
		foreach (UsrUnitData current in UsrData.Unit.Data)
		{
			if(current.Favorite == false){ continue; }
			cards.Add(current);
		}
		
		foreach (UsrDeckData current in UsrData.Deck.Data)
		{
			foreach (UsrUnitData currentUnit in current.Units)
			{
				cards.Add(currentUnit);
			}
		}
		
		// Only assigns the list; unlike resetUnitBoxCard, it does not call setGrayedCardList.
		unitBox.GrayedCardList = cards;
	}
	
	public void setTapedEvent(Control.Event onTapedEvent)
	{
		// Only the first button receives the handler, so bottons must have at least one element.
		bottons[0].onTapedEvent += onTapedEvent;
	}
}
