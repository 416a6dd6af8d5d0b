using UnityEngine;
using System.Collections.Generic;
using pot;
using Calrivio.peripheral;

/// <summary>
/// The battle items that defeated enemies drop on the map: each lies where it fell until the
/// player taps it, or DROP_TIME has passed, and is then won (onAddItem). Positions come in the
/// status screen's space and are put on the map through the map camera.
/// </summary>
public class ControlDropObject : MonoBehaviour {
	private const float	DROP_TIME	= 5f;

	private class DropObject {
		public GameObject			obj;
		public UsrItemContainer		item;
		public CharaAttributeKind	attribute;
		public float				time;
	}

	[SerializeField]
	private GameObject	dropObjectPrefab;
	private Camera		map_camera;
	private MainUpdate.AddItem	onAddItem;
	private List<DropObject>	drops	= new List<DropObject>();

	public void Init( Camera map_camera, MainUpdate.AddItem add_item ) {
		this.map_camera	= map_camera;
		onAddItem		= add_item;
	}

	/// <summary>
	/// An item falls at pos, a point of the screen that covers the whole battle.
	/// </summary>
	public void Add( Vector3 pos, UsrItemContainer item, CharaAttributeKind attribute ) {
		Vector3 map_pos		= map_camera.ScreenToWorldPoint( GameObjectCommon.allCamera.WorldToScreenPoint( pos ) );
		DropObject drop		= new DropObject();
		drop.obj			= Instantiate( dropObjectPrefab, new Vector3( map_pos.x, map_pos.y, GameObjectCommon.CharaDrawOrder( map_pos ) - 1f ), Quaternion.identity ) as GameObject;
		drop.obj.SetActive( true );
		drop.obj.transform.parent	= transform;
		drop.item			= item;
		drop.attribute		= attribute;
		drop.time			= DROP_TIME;
		drops.Add( drop );
	}

	public void doUpdate() {
		Touch touch		= Touch.Instance;
		Vector3 tap_pos	= Vector3.zero;
		bool taped		= touch != null && touch.isTaped( 0 );
		if( taped ) {
			tap_pos		= map_camera.ScreenToWorldPoint( touch.getPosition( 0 ) );
		}
		foreach( DropObject drop in drops.ToArray() ) {
			drop.time	-= Time.deltaTime;
			Vector3 at	= drop.obj.transform.position;
			bool hit	= taped && Mathf.Abs( tap_pos.x - at.x ) <= 0.5f && Mathf.Abs( tap_pos.y - at.y ) <= 0.5f;
			if( hit || drop.time <= 0f ) {
				drops.Remove( drop );
				Destroy( drop.obj );
				if( onAddItem != null ) {
					onAddItem( drop.item, drop.attribute );
				}
			}
		}
	}
}
