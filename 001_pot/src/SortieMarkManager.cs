using UnityEngine;
using System.Collections.Generic;
using Calrivio;

/// <summary>
/// The marks over the cells where enemies are about to come out: one a cell, turned the way the
/// enemies will walk from it, shown for MARK_TIME after its last Add. SortieMarkAnimatorPlay
/// stops and restarts their animation (pauses, cut-ins).
/// </summary>
public class SortieMarkManager : MonoBehaviour {
	private const float	MARK_TIME	= 0.5f;

	private class Mark {
		public Point2		point;
		public SortieMark	sortie_mark;
		public float		time;
	}

	[SerializeField]
	private GameObject	sortieMarkPrefab;
	private MapDataStructure	map		= new MapDataStructure();
	private List<Mark>	marks		= new List<Mark>();
	private bool		animator_play	= true;

	public void Init( ResMap map_data, MapCamera map_camera ) {
		map.init( map_data );
		foreach( Mark mark in marks ) {
			mark.sortie_mark.destroy();
		}
		marks.Clear();
	}

	public void Add( int x, int y ) {
		Point2 point	= new Point2( x, y );
		Mark mark		= marks.Find( m => m.point == point );
		if( mark == null ) {
			mark			= new Mark();
			mark.point		= point;
			mark.sortie_mark	= SortieMark.show( sortieMarkPrefab, rota( point ) );
			mark.sortie_mark.transform.parent	= transform;
			Vector3 pos		= map.WorldPos( point );
			mark.sortie_mark.transform.position	= new Vector3( pos.x, pos.y, GameObjectCommon.CharaDrawOrder( pos ) - 0.5f );
			mark.sortie_mark.AnimatorPlay	= animator_play;
			marks.Add( mark );
		}
		mark.time	= MARK_TIME;
	}

	/// <summary>
	/// The angle of the way from the cell: 0 to the right, 90 up.
	/// </summary>
	private float rota( Point2 point ) {
		ResRoute route	= ResRoute.Create( map, point, Vector2.zero, false );
		if( route == null || route.Count < 2 ) {
			return 0f;
		}
		Vector3 dir	= route.WorldPos( 1 ) - route.WorldPos( 0 );
		return Mathf.Atan2( dir.y, dir.x ) * Mathf.Rad2Deg;
	}

	public void doUpdate() {
		foreach( Mark mark in marks.ToArray() ) {
			if( !animator_play ) {
				continue;
			}
			mark.time	-= Time.deltaTime;
			if( mark.time <= 0f ) {
				mark.sortie_mark.destroy();
				marks.Remove( mark );
			}
		}
	}

	public bool SortieMarkAnimatorPlay {
		set {
			animator_play	= value;
			foreach( Mark mark in marks ) {
				mark.sortie_mark.AnimatorPlay	= value;
			}
		}
	}
}
