using UnityEngine;
using System.Collections.Generic;
using Calrivio;

/// <summary>
/// The battle map as the finger meets it: the places where dolls are put and treasure lies
/// (MapPrefab, with their frames), the place of the hand where a held doll is withdrawn, and the
/// map's control (contorlMap) that tells the battle what the finger did on the map: pressed a
/// place (onMapSelect), moved over one (onMapMove), let a held doll or item go on the map
/// (onMapFocusRelease), outside it (onMapOutofRelease) or on the hand (onMapHandDrop).
/// </summary>
public class MainMap : MonoBehaviour {
	public delegate void MapSelectEvent( MapPrefab mp );
	public delegate void MapReleaseEvent();
	//	マップ上に演出を出す
	public delegate void EffectCreateEvent( int effect_id, Vector3 pos );

	//	持ち上げを離したときに出る演出
	private const int	RELEASE_EFFECT_ID	= 1;

	public MapSelectEvent	onMapSelect;
	public MapSelectEvent	onMapMove;
	public MapReleaseEvent	onMapFocusRelease;
	public MapReleaseEvent	onMapOutofRelease;
	public MapReleaseEvent	onMapHandDrop;

	[SerializeField]
	private GameObject		mapPrefab;
	[SerializeField]
	private GameObject		dollSetCursorPrefab;
	[SerializeField]
	private GameObject		circlePrefab;
	//	手札に戻して撤退させる場所
	[SerializeField]
	private MapPrefab		handDrop;

	private ControlMap		control_map;
	private EffectCreateEvent	effect_create;

	public ControlMap contorlMap {
		get { return control_map; }
	}

	public void Init( ResMap map_data, EffectCreateEvent effect_create ) {
		this.effect_create	= effect_create;
		handDrop.placeKind	= MapConst.PlaceKind.HandDrop;
		if( control_map != null ) {
			control_map.Clear();
		}
		control_map			= new ControlMap( this, map_data, mapPrefab, dollSetCursorPrefab, circlePrefab );
	}

	/// <summary>
	/// A held doll or item is let go where hcp was: on the hand, on the map or outside it.
	/// </summary>
	public void HoldCharaRelease( HoldCharaPrefab hcp ) {
		Vector2 ui_pos	= ui_root.instance.controlCamera.ScreenToWorldPoint( hcp.screenPosition );
		Collider2D hand	= handDrop.GetComponent<BoxCollider2D>();
		if( hand.enabled && hand.OverlapPoint( ui_pos ) ) {
			if( onMapHandDrop != null ) {
				onMapHandDrop();
			}
			return;
		}
		MapRect rect	= control_map.RectAt( hcp.position );
		if( rect == null ) {
			if( onMapOutofRelease != null ) {
				onMapOutofRelease();
			}
			return;
		}
		if( effect_create != null ) {
			effect_create( RELEASE_EFFECT_ID, rect.WorldPos );
		}
		if( onMapFocusRelease != null ) {
			onMapFocusRelease();
		}
	}

	/// <summary>
	/// After a game over the map is cleared: nothing is shown held and every cell is free.
	/// </summary>
	public void GameRefresh() {
		control_map.PutShowEnd();
		control_map.CharaPutPosEnd();
		control_map.FreeAll();
	}
}
