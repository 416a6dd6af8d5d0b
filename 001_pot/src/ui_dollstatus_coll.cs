using UnityEngine;
using Calrivio.peripheral;
using Touch = Calrivio.peripheral.Touch;

/// <summary>
/// Calls up the status of a doll held in a list: the list hands over the card that a finger
/// pressed (setUnitBoxCard), and the scene calls doUpdate every frame. A card held for HOLD_TIME
/// without moving opens the doll's status (dollstatus) over the scene, which onStatusShowEvent
/// hides; the back tap of the status returns to the scene after onEndEvent has shown it again.
/// </summary>
public class ui_dollstatus_coll : MonoBehaviour
{
	const float HOLD_TIME = 0.5f;

	public delegate void StatusShowEvent();

	public Control.Event onEndEvent;
	public StatusShowEvent onStatusShowEvent;

	private unitBoxCard holdCard;
	private float holdTime;

	public void setUnitBoxCard(long idCard, unitBoxCard objCard)
	{
		holdCard = objCard;
		holdTime = 0f;
	}

	public void doUpdate()
	{
		if (holdCard == null)
		{
			return;
		}
		// A release or a move (the list scrolls) ends the hold.
		Touch touch = Touch.Instance;
		if (touch == null || touch.isReleased(0) || touch.isMoved(0))
		{
			holdCard = null;
			return;
		}
		holdTime += Time.deltaTime;
		if (holdTime < HOLD_TIME)
		{
			return;
		}

		pot.UsrUnitData unit = holdCard.UnitData;
		holdCard = null;
		if (onStatusShowEvent != null)
		{
			onStatusShowEvent();
		}
		dollstatus.show(unit, true);
		dollstatus.onBackEvent = status_onBack;
	}

	private void status_onBack(Control sender, int id, int status)
	{
		if (onEndEvent != null)
		{
			onEndEvent(sender, id, status);
		}
		ui_root.instance.fadeToBack();
	}
}
