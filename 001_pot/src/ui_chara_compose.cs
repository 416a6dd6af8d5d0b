/*
 * Shows a composed unit's card and calls the unit acquire display each frame until its ShowMain
 * first returns true; after that, updates stop calling it.
 */
using UnityEngine;
using System.Collections.Generic;


public class ui_chara_compose : MonoBehaviour
{
	public UnitAcquire unitAcquire;
	public Control[] bottons;

	public SpriteRenderer card;

	void Update()
	{
		ShowUnit();
	}

	bool showFlag = false;

	public void setUnit(List<pot.UsrUnitData> unit,pot.UsrUnitData self)
	{
		unitAcquire.Init(unit);

		card.sprite = RuntimeData.GetCardSprite( self.MstID ).Sprite;
	}

	public void setTapedEvent(Control.Event onTapedEvent)
	{
		// Only the first button gets the handler, so bottons must have at least one element.
		this.bottons[0].onTapedEvent += onTapedEvent.Invoke;
	}

	public void ShowUnit()
	{
		if (showFlag == true) return;

		showFlag = unitAcquire.ShowMain();
	}
}
