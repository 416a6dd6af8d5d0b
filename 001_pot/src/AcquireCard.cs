using UnityEngine;
using pot;

/// <summary>
/// The card of one acquired item on the result screens: a unit's card, or the icon of coins,
/// stones, tickets, points, a map or a class-change material with its amount. A tap on a unit's
/// card opens the doll's status (once, until DollStatusEnd tells that it was closed); the card
/// passes the finger's moves on to move_event, so that the list under it scrolls.
/// </summary>
public class AcquireCard : MonoBehaviour {

	[SerializeField] private GameObject cardPrefab;
	[SerializeField] private GameObject coinPrefab;
	[SerializeField] private GameObject stonePrefab;
	[SerializeField] private GameObject ticketPrefab;
	[SerializeField] private GameObject gachaPointPrefab;
	[SerializeField] private GameObject mapPrefab;
	[SerializeField] private GameObject ccMaterialPrefab;
	[SerializeField] private GameObject unknownPrefab;

	[SerializeField] private Transform item_parent;
	[SerializeField] private Control button;

	UsrItemContainer item_data;
	bool status_open = false;

	/// <summary>
	/// Whether a tap on the card does anything; the moves still pass on.
	/// </summary>
	public bool ButtonEntable {
		set { button.enabled = value; }
	}

	public static AcquireCard show(GameObject prefab, UsrItemContainer item, Control.controlTouchEvent move_event) {
		GameObject obj = Instantiate(prefab) as GameObject;
		AcquireCard card = obj.GetComponent<AcquireCard>();
		card.Init(item, move_event);
		return card;
	}

	public void Init(UsrItemContainer item, Control.controlTouchEvent move_event) {
		item_data = item;

		GameObject content;
		switch (item.itemKind) {
		case ItemKind.unit:
		case ItemKind.spirit_N:
		case ItemKind.spirit_R:
		case ItemKind.spirit_HR:
		case ItemKind.spirit_SR:
		case ItemKind.spirit_SP:
			if (item.unitData == null) {
				content = Instantiate(unknownPrefab) as GameObject;
				break;
			}
			CardPrefab card = CardPrefab.show(cardPrefab, item.unitData);
			// The card lies on this card's button, which takes the touches.
			card.ColliderHit = false;
			content = card.gameObject;
			break;
		case ItemKind.coin:
		case ItemKind.stone:
		case ItemKind.gacha_ticket:
		case ItemKind.gacha_point:
			content = Instantiate(GetIconPrefab(item.itemKind)) as GameObject;
			content.GetComponent<ItemIcon>().Value = item.itemAmount;
			break;
		case ItemKind.cc_material:
			content = Instantiate(ccMaterialPrefab) as GameObject;
			content.GetComponent<CCMaterialIcon>().SetSprite(item.CcMaterialType);
			content.GetComponent<CCMaterialIcon>().Value = item.itemAmount;
			break;
		case ItemKind.map:
		case ItemKind.rare_map:
			content = Instantiate(mapPrefab) as GameObject;
			break;
		default:
			content = Instantiate(unknownPrefab) as GameObject;
			break;
		}
		content.transform.parent = item_parent;
		content.transform.localPosition = Vector3.zero;
		GameObjectCommon.ChildLayerUnifyAll(content, gameObject.layer);

		button.controlOnMoved = move_event;
		button.onTapedEvent = onTaped;
	}

	GameObject GetIconPrefab(ItemKind kind) {
		switch (kind) {
		case ItemKind.coin:
			return coinPrefab;
		case ItemKind.stone:
			return stonePrefab;
		case ItemKind.gacha_ticket:
			return ticketPrefab;
		default:
			return gachaPointPrefab;
		}
	}

	void onTaped(Control sender, int id, int status) {
		if (status_open || item_data.unitData == null) {
			return;
		}
		status_open = true;
		dollstatus.show(item_data.unitData, false);
	}

	/// <summary>
	/// The doll's status was closed: a tap may open it again.
	/// </summary>
	public void DollStatusEnd() {
		status_open = false;
	}
}
