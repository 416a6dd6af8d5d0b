using UnityEngine;
using System.Collections.Generic;
using pot;

/// <summary>
/// The battle items that the player holds, in ITEM_MAX slots: AddItem puts a won item in a free
/// slot; pressing one picks it up (onSelect) as HaveItemObj, which UsedItemEnd uses up and
/// ItemRelease lets go of. The party's leader stands beside the slots as the one who uses them.
/// </summary>
public class ItemManager : MonoBehaviour {
	public const int	ITEM_MAX	= 4;
	private const float	SLOT_WIDTH	= 1.2f;

	public delegate void ItemSelect( ItemObj io );
	public ItemSelect	onSelect;

	[SerializeField]
	private GameObject		itemPrefab;
	[SerializeField]
	private SpriteRenderer	support_sprite;
	private List<ItemObj>	items	= new List<ItemObj>();
	private ItemObj			have_item_obj;

	public ItemObj HaveItemObj {
		get { return have_item_obj; }
	}

	public void Init( int support_mst_id ) {
		ResUnitSprite sprite	= RuntimeData.GetUnitSprite( support_mst_id );
		support_sprite.sprite	= sprite != null ? sprite.Sprites[0] : null;
		foreach( ItemObj io in items ) {
			Destroy( io.gameObject );
		}
		items.Clear();
		have_item_obj	= null;
	}

	public bool CanAddItem( ItemKind kind ) {
		return items.Count < ITEM_MAX && MstData.LibraryItem.Get( kind ) != null;
	}

	public void AddItem( ItemKind kind ) {
		if( !CanAddItem( kind ) ) {
			return;
		}
		GameObject obj	= Instantiate( itemPrefab ) as GameObject;
		obj.SetActive( true );
		obj.transform.parent	= transform;
		ItemObj io		= obj.GetComponent<ItemObj>();
		io.Init( this, MstData.LibraryItem.Get( kind ) );
		items.Add( io );
		layout();
	}

	private void layout() {
		for( int i = 0; i < items.Count; i++ ) {
			items[i].transform.localPosition	= new Vector3( SLOT_WIDTH * i, 0f, 0f );
		}
	}

	/// <summary>
	/// A slot was pressed: its item is picked up, unless another is in hand.
	/// </summary>
	public void Select( ItemObj io ) {
		if( have_item_obj != null ) {
			return;
		}
		have_item_obj	= io;
		io.Selected		= true;
		if( onSelect != null ) {
			onSelect( io );
		}
	}

	/// <summary>
	/// The finger let go of the item; the item in hand stays known until it is used.
	/// </summary>
	public void ItemRelease() {
		if( have_item_obj != null ) {
			have_item_obj.Selected	= false;
		}
	}

	/// <summary>
	/// The item in hand has been used: its slot empties.
	/// </summary>
	public void UsedItemEnd() {
		if( have_item_obj == null ) {
			return;
		}
		items.Remove( have_item_obj );
		Destroy( have_item_obj.gameObject );
		have_item_obj	= null;
		layout();
	}

	/// <summary>
	/// An item not used when the finger let go goes back to its slot.
	/// </summary>
	public void doUpdate() {
		if( have_item_obj != null && !have_item_obj.Selected ) {
			have_item_obj	= null;
		}
	}
}
