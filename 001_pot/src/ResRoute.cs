using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The way an enemy walks: the cells from where it starts to the soul crystal, one step to a
/// neighbouring cell at a time, and their centres on the game screen. Create finds the shortest
/// such way over the map's road; among equally short ones it keeps going the way it was facing.
/// A flying enemy (sky) crosses any cell of the map.
/// </summary>
public class ResRoute {
	private List<Point2>	points		= new List<Point2>();
	private List<Vector3>	positions	= new List<Vector3>();

	public int Count {
		get { return points.Count; }
	}

	public Point2 this[int index] {
		get { return points[index]; }
	}

	public Vector3 WorldPos( int index ) {
		return positions[index];
	}

	/// <summary>
	/// The route from start to the crystal, or null when the road does not lead there.
	/// direction is the way the enemy faces on the screen (y up): the route tries it first.
	/// </summary>
	public static ResRoute Create( MapDataStructure map, Point2 start, Vector2 direction, bool sky ) {
		if( map.getRect( start ) == null ) {
			return null;
		}
		//	画面の上向きはマップの行を減らす
		List<Point2> steps	= new List<Point2>();
		Point2 facing		= new Point2( Mathf.RoundToInt( direction.x ), -Mathf.RoundToInt( direction.y ) );
		if( facing.x != 0 || facing.y != 0 ) {
			steps.Add( facing );
		}
		foreach( Point2 step in new Point2[] { new Point2( -1, 0 ), new Point2( 0, 1 ), new Point2( 0, -1 ), new Point2( 1, 0 ) } ) {
			if( !steps.Contains( step ) ) {
				steps.Add( step );
			}
		}
		Dictionary<Point2, Point2> from	= new Dictionary<Point2, Point2>();
		Queue<Point2> open	= new Queue<Point2>();
		from[start]			= start;
		open.Enqueue( start );
		while( open.Count > 0 ) {
			Point2 at	= open.Dequeue();
			if( at == map.crystal ) {
				ResRoute route	= new ResRoute();
				for( Point2 p = at; ; p = from[p] ) {
					route.points.Insert( 0, p );
					route.positions.Insert( 0, map.WorldPos( p ) );
					if( p == start ) {
						break;
					}
				}
				return route;
			}
			foreach( Point2 step in steps ) {
				Point2 next		= new Point2( at.x + step.x, at.y + step.y );
				MapRect rect	= map.getRect( next );
				if( rect == null || from.ContainsKey( next ) || !( sky || rect.isRoad ) ) {
					continue;
				}
				from[next]	= at;
				open.Enqueue( next );
			}
		}
		return null;
	}
}
