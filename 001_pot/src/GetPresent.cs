using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// A row of treasure chests on a result screen, one for each item that was won. The chests are
/// hidden until ChestTransform shows them; the screen then opens them, either one at a time
/// itself (OpenAnime, isOpenAnime) or through ChestUpdate, which opens them in turn and, once all
/// are open, reports onEndEvent on each update.
/// </summary>
public class GetPresent : MonoBehaviour {

	[SerializeField]
	private GameObject treasureBoxPrefab;
	[SerializeField]
	private Transform chest_parent;

	// 宝箱の間隔
	const float CHEST_DISTANCE = 8.0f;

	public delegate void EndEvent();
	public EndEvent onEndEvent;

	private List<AcquireTreasureBox> chest_list = new List<AcquireTreasureBox>();
	private bool chest_show = false;
	private int open_chest = 0;
	private bool opening = false;

	public int AcquireNum {
		get { return chest_list.Count; }
	}

	public void baseInit(UsrGameResult result) {
		Init(result.DropItems.Data);
	}

	public void Init(List<UsrItemContainer> items) {
		float left = -(items.Count - 1) * CHEST_DISTANCE / 2;
		for (int i = 0; i < items.Count; i++) {
			AcquireTreasureBox box = AcquireTreasureBox.show(treasureBoxPrefab, items[i], null);
			box.transform.parent = chest_parent;
			box.transform.localPosition = new Vector3(left + i * CHEST_DISTANCE, 0, 0);
			GameObjectCommon.ChildLayerUnifyAll(box.gameObject, gameObject.layer);
			box.gameObject.SetActive(chest_show);
			chest_list.Add(box);
		}
	}

	/// <summary>
	/// Shows (true) or hides the chests.
	/// </summary>
	public void ChestTransform(bool show) {
		chest_show = show;
		foreach (AcquireTreasureBox box in chest_list) {
			box.gameObject.SetActive(show);
		}
	}

	public bool isChestShow() {
		return chest_show;
	}

	public ItemKind isContentItemKind(int index) {
		return chest_list[index].ItemData.itemKind;
	}

	public void OpenAnime(int index) {
		chest_list[index].AnimeStart();
	}

	public bool isOpenAnime(int index) {
		return chest_list[index].isEnd;
	}

	/// <summary>
	/// Called each frame: opens the next chest once the one before it is open.
	/// </summary>
	public void ChestUpdate() {
		if (open_chest < chest_list.Count) {
			if (!opening) {
				OpenAnime(open_chest);
				opening = true;
				return;
			}
			if (!isOpenAnime(open_chest)) {
				return;
			}
			opening = false;
			open_chest++;
			return;
		}
		if (onEndEvent != null) {
			onEndEvent();
		}
	}

	public void DollStatusEnd() {
		foreach (AcquireTreasureBox box in chest_list) {
			if (box.Card != null) {
				box.Card.DollStatusEnd();
			}
		}
	}
}
