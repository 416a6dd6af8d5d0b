using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The items of a result in a scrolling pane: dropped items come in their treasure chests, which
/// open one after another; rewards come as plain cards, shown one after another. doUpdateOpen
/// shows the next one as time passes, OpenSkip shows them all at once, and isOpenEnd tells that
/// all are shown.
/// </summary>
public class acquirePane : MonoBehaviour {

	[SerializeField]
	private GameObject treasureBoxPrefab;
	[SerializeField]
	private GameObject acquireCardPrefab;
	[SerializeField]
	private ScrollPane scroll;

	// 一列の数、間隔と、一つ出るまでの時間
	const int COLUMN_NUM = 6;
	const float ITEM_DISTANCE = 7.0f;
	const float OPEN_INTERVAL = 0.3f;

	private List<GameObject> item_list = new List<GameObject>();
	private List<AcquireCard> card_list = new List<AcquireCard>();
	private List<AcquireTreasureBox> box_list = new List<AcquireTreasureBox>();
	private bool in_chest = false;
	private int open_num = 0;
	private float open_timer = 0.0f;

	public bool isOpenEnd {
		get { return open_num >= item_list.Count; }
	}

	/// <summary>
	/// Lays out the items, hidden until they open: in chests (inChest) or as cards. A null list is
	/// none.
	/// </summary>
	public void setItems(List<UsrItemContainer> items, bool inChest) {
		if (items == null) {
			return;
		}
		in_chest = inChest;
		for (int i = 0; i < items.Count; i++) {
			GameObject obj;
			if (inChest) {
				AcquireTreasureBox box = AcquireTreasureBox.show(treasureBoxPrefab, items[i], scroll.onMoved);
				box_list.Add(box);
				card_list.Add(box.Card);
				obj = box.gameObject;
			} else {
				AcquireCard card = AcquireCard.show(acquireCardPrefab, items[i], scroll.onMoved);
				card_list.Add(card);
				obj = card.gameObject;
			}
			obj.transform.parent = scroll.client;
			obj.transform.localPosition = new Vector3((i % COLUMN_NUM) * ITEM_DISTANCE, -(i / COLUMN_NUM) * ITEM_DISTANCE, 0);
			GameObjectCommon.ChildLayerUnifyAll(obj, gameObject.layer);
			obj.SetActive(false);
			item_list.Add(obj);
		}
	}

	/// <summary>
	/// Called each frame: shows the next item once its time has come (a chest starts opening).
	/// </summary>
	public void doUpdateOpen() {
		if (isOpenEnd) {
			return;
		}
		open_timer += Time.deltaTime;
		if (open_timer < OPEN_INTERVAL) {
			return;
		}
		open_timer = 0.0f;
		Open(open_num);
		open_num++;
		if (isOpenEnd) {
			scroll.updateBounds();
		}
	}

	private void Open(int index) {
		item_list[index].SetActive(true);
		if (in_chest) {
			box_list[index].AnimeStart();
		}
	}

	/// <summary>
	/// Shows the rest at once, the chests already open.
	/// </summary>
	public void OpenSkip() {
		while (!isOpenEnd) {
			Open(open_num);
			open_num++;
		}
		foreach (AcquireTreasureBox box in box_list) {
			box.Anime_ShowEnd();
		}
		scroll.updateBounds();
	}

	public void DollStatusEnd() {
		foreach (AcquireCard card in card_list) {
			if (card != null) {
				card.DollStatusEnd();
			}
		}
	}
}
