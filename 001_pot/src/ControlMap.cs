using UnityEngine;
using System.Collections.Generic;
using Calrivio;
using Calrivio.peripheral;
using pot;

/// <summary>
/// What the finger does on the battle map: the cells (MapRect) and places (MapPrefab) that it
/// meets, where a held doll or item may be let go (BoundChk), the cursor and the range circle of
/// the held doll, and the frames on the cells where it can go.
/// </summary>
public class ControlMap {
	private MainMap				main_map;
	private MapDataStructure	map			= new MapDataStructure();
	private Dictionary<Point2, MapPrefab>	places	= new Dictionary<Point2, MapPrefab>();
	private GameObject			cursor_prefab;
	private GameObject			circle_prefab;
	private DollSetCursor		cursor;
	private CircleObject		circle;
	private ResMap				res_map;
	private List<MapPrefab>		shown	= new List<MapPrefab>();

	public ControlMap( MainMap main_map, ResMap map_data, GameObject map_prefab, GameObject cursor_prefab, GameObject circle_prefab ) {
		this.main_map		= main_map;
		this.res_map		= map_data;
		this.cursor_prefab	= cursor_prefab;
		this.circle_prefab	= circle_prefab;
		map.init( map_data );
		for( int y = 0; y < map.height; y++ ) {
			for( int x = 0; x < map.width; x++ ) {
				MapRect rect	= map.getRect( x, y );
				if( rect.placeKind != MapConst.PlaceKind.SetTower && rect.placeKind != MapConst.PlaceKind.Treasure ) {
					continue;
				}
				GameObject obj	= Object.Instantiate( map_prefab, rect.WorldPos, Quaternion.identity ) as GameObject;
				obj.SetActive( true );
				obj.transform.parent	= main_map.transform;
				obj.name		= string.Format( "map_{0}_{1}", x, y );
				MapPrefab mp	= obj.GetComponent<MapPrefab>();
				mp.placeKind	= rect.placeKind;
				mp.point		= rect.point;
				mp.FrameShow( false, false );
				places[rect.point]	= mp;
			}
		}
	}

	public void Clear() {
		foreach( MapPrefab mp in places.Values ) {
			Object.Destroy( mp.gameObject );
		}
		places.Clear();
		CharaPutPosEnd();
	}

	/// <summary>
	/// The cell under a point of the map; null outside the map.
	/// </summary>
	public MapRect RectAt( Vector3 world ) {
		return map.getRect( map.ToPoint( world ) );
	}

	private MapPrefab placeAt( Vector3 world ) {
		MapPrefab mp;
		return places.TryGetValue( map.ToPoint( world ), out mp ) ? mp : null;
	}

	public void doUpdate() {
		Touch touch	= Touch.Instance;
		MapCamera camera	= MainUpdate.Instance.mapCameraScript;
		if( touch == null || camera == null ) {
			return;
		}
		Vector3 world	= camera.ScreenToWorld( touch.getPosition( 0 ) );
		if( touch.isPressed( 0 ) && main_map.onMapSelect != null ) {
			MapPrefab mp	= placeAt( world );
			if( mp != null ) {
				main_map.onMapSelect( mp );
			}
		}
		if( touch.isMoved( 0 ) && main_map.onMapMove != null ) {
			main_map.onMapMove( placeAt( world ) );
		}
	}

	/// <summary>
	/// Whether what hcp holds may be let go on the cell under it (mapRect): a doll on a cell for
	/// dolls that is free, or that holds a doll that it fuses with (not the one it came from); an
	/// item on a cell of what it is used on.
	/// </summary>
	public bool BoundChk( HoldCharaPrefab hcp, out MapRect mapRect ) {
		mapRect	= RectAt( hcp.position );
		if( mapRect == null ) {
			return false;
		}
		switch( hcp.charaHoldKind ) {
		case ObjectHoldKind.TowerCreate:
		case ObjectHoldKind.TowerDelete:
			return canPut( hcp, mapRect );
		case ObjectHoldKind.ItemCreate:
			return canUse( hcp.item.ItemData, mapRect );
		}
		return false;
	}

	private bool canPut( HoldCharaPrefab hcp, MapRect rect ) {
		if( !rect.isSetTower ) {
			return false;
		}
		if( hcp.holdCharaPrefab != null && hcp.holdCharaPrefab.OccupyMap == rect ) {
			return false;
		}
		if( rect.CharaPut ) {
			return true;
		}
		MstDollTypeData doll_type	= MstData.LibraryDollTypeData.Get( hcp.charaParameter.dollAttackType );
		return doll_type != null && doll_type.isFusion;
	}

	private bool canUse( MstItemData item, MapRect rect ) {
		switch( item.Target ) {
		case ItemTarget.floor:
			return rect.isRoad && !rect.isSoulCrystal;
		case ItemTarget.soul_crystal:
			return rect.isSoulCrystal || !rect.CharaPut;
		case ItemTarget.friends_doll:
			return !rect.CharaPut;
		}
		return false;
	}

	/// <summary>
	/// The cursor of the held doll or item appears, with the range of the doll around it.
	/// </summary>
	public void CharaPutPosInit( HoldCharaPrefab hcp ) {
		CharaPutPosEnd();
		cursor		= DollSetCursor.show( cursor_prefab );
		cursor.gameObject.SetActive( true );
		cursor.transform.parent	= main_map.transform;
		if( hcp.charaParameter != null ) {
			circle	= CircleObject.CircleCreate( circle_prefab, hcp.charaParameter.attackRange, true, cursor.transform, res_map );
			circle.gameObject.SetActive( true );
		}
		CharaPutPosUpdate( hcp );
	}

	public void CharaPutPosUpdate( HoldCharaPrefab hcp ) {
		if( cursor == null ) {
			return;
		}
		MapRect rect	= RectAt( hcp.position );
		cursor.gameObject.SetActive( rect != null );
		if( rect != null ) {
			cursor.transform.position	= new Vector3( rect.WorldPos.x, rect.WorldPos.y, GameObjectCommon.CharaDrawOrder( rect.WorldPos ) - 0.5f );
		}
	}

	public void CharaPutPosEnd() {
		if( cursor != null ) {
			cursor.destroy();
			cursor	= null;
		}
		circle	= null;
	}

	/// <summary>
	/// Frames on every cell where the held doll can go.
	/// </summary>
	public void CharaPutShowStart( HoldCharaPrefab hcp ) {
		PutShowEnd();
		foreach( MapPrefab mp in places.Values ) {
			if( canPut( hcp, map.getRect( mp.point ) ) ) {
				mp.FrameShow( true, false );
				shown.Add( mp );
			}
		}
	}

	/// <summary>
	/// Frames on every place where the held item can be used.
	/// </summary>
	public void PutShowStart( ItemObj io ) {
		PutShowEnd();
		foreach( MapPrefab mp in places.Values ) {
			if( canUse( io.ItemData, map.getRect( mp.point ) ) ) {
				mp.FrameShow( true, false );
				shown.Add( mp );
			}
		}
	}

	public void PutShowEnd() {
		foreach( MapPrefab mp in shown ) {
			mp.FrameShow( false, false );
		}
		shown.Clear();
	}

	/// <summary>
	/// The frame under the held doll is highlighted.
	/// </summary>
	public void FramePutUpdate( HoldCharaPrefab hcp ) {
		Point2 at	= map.ToPoint( hcp.position );
		foreach( MapPrefab mp in shown ) {
			mp.FrameShow( true, mp.point == at );
		}
	}

	/// <summary>
	/// The cell that a psychic attack throws a doll to: one, drawn at random, of the free cells
	/// for dolls other than its own; null when there is none.
	/// </summary>
	public MapRect PsychicsSelect( BaseCharaPrefab bcp ) {
		List<MapRect> free	= new List<MapRect>();
		foreach( MapRect rect in map.SetTowerRects ) {
			if( rect.CharaPut && rect != bcp.OccupyMap ) {
				free.Add( rect );
			}
		}
		if( free.Count == 0 ) {
			return null;
		}
		return free[Env.Random.Next( free.Count )];
	}

	/// <summary>
	/// Every cell is free again (no doll stands on the map).
	/// </summary>
	public void FreeAll() {
		foreach( MapRect rect in map.SetTowerRects ) {
			rect.CharaPut	= true;
		}
	}
}
