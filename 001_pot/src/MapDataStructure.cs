using UnityEngine;
using System.Collections.Generic;
using Calrivio;

/// <summary>
/// The battle map as the battle reads it from its ResMap: its size in cells, what each cell of the
/// first layer is (a MapConst.PlaceKind number), the cells where the enemies come out and the cell
/// of the soul crystal. The cells count right and down from the map's top-left, and each sits on
/// the game screen where the map's attribute puts it.
/// </summary>
public class MapDataStructure {
	public int				width;
	public int				height;
	//	敵の出撃位置
	public List<Point2>		enemyStartPos	= new List<Point2>();
	public Point2			crystal;

	private MapRect[,]		rects;
	private ResMap			res_map;

	public void init( ResMap map_data ) {
		res_map		= map_data;
		width		= map_data.Attribute.Width;
		height		= map_data.Attribute.Height;
		crystal		= new Point2( ( int )map_data.CrystalLocation.x, ( int )map_data.CrystalLocation.y );
		rects		= new MapRect[width, height];
		enemyStartPos.Clear();
		ResMap.Layer layer	= map_data.Layers.Count > 0 ? map_data.Layers[0] : new ResMap.Layer();
		for( int y = 0; y < height; y++ ) {
			for( int x = 0; x < width; x++ ) {
				int tile	= layer.getTile( x, y );
				// A cell that the layer does not give is a wall.
				MapConst.PlaceKind kind	= tile < 0 ? MapConst.PlaceKind.Wall : ( MapConst.PlaceKind )tile;
				Point2 point	= new Point2( x, y );
				rects[x, y]		= new MapRect( point, kind, WorldPos( point ), point == crystal );
				if( kind == MapConst.PlaceKind.EnemyPos ) {
					enemyStartPos.Add( point );
				}
			}
		}
	}

	/// <summary>
	/// The cell (x, y); null outside the map.
	/// </summary>
	public MapRect getRect( int x, int y ) {
		if( x < 0 || y < 0 || x >= width || y >= height ) {
			return null;
		}
		return rects[x, y];
	}

	public MapRect getRect( Point2 point ) {
		return getRect( point.x, point.y );
	}

	/// <summary>
	/// The centre of a cell on the game screen.
	/// </summary>
	public Vector3 WorldPos( Point2 point ) {
		return res_map.Attribute.convertLocation( point.x, point.y );
	}

	/// <summary>
	/// The cell under a point of the game screen (it may lie outside the map).
	/// </summary>
	public Point2 ToPoint( Vector3 world ) {
		Vector2 origin	= res_map.Attribute.convertLocation( 0, 0 );
		Vector2 step	= res_map.Attribute.convertLocation( 1, 1 ) - origin;
		return new Point2( Mathf.FloorToInt( ( world.x - origin.x ) / step.x + 0.5f ),
			Mathf.FloorToInt( ( world.y - origin.y ) / step.y + 0.5f ) );
	}

	/// <summary>
	/// The cells that dolls can be put on.
	/// </summary>
	public List<MapRect> SetTowerRects {
		get {
			List<MapRect> list	= new List<MapRect>();
			foreach( MapRect rect in rects ) {
				if( rect.isSetTower ) {
					list.Add( rect );
				}
			}
			return list;
		}
	}
}
