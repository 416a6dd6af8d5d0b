using UnityEngine;
using pot;

/// <summary>
/// A battle item in the item slots: pressing it picks it up (ItemManager.onSelect), to be used
/// where the finger lets go.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class ItemObj : Control {
	[SerializeField]
	private SpriteRenderer	icon;
	private MstItemData		item_data;
	private ItemManager		manager;

	public MstItemData ItemData {
		get { return item_data; }
	}

	public void Init( ItemManager manager, MstItemData item_data ) {
		this.manager	= manager;
		this.item_data	= item_data;
		gameObject.name	= item_data.Kind.ToString();
	}

	public override void onPressed( Control sender, Vector2 pos, Vector2 dif ) {
		base.onPressed( sender, pos, dif );
		manager.Select( this );
	}
}
