using UnityEngine;

/// <summary>
/// One cell of the battle map as the battle uses it: rect is the cell in map cells, so that its
/// centre is (column, row); CharaPut is true while no doll stands on it; WorldPos is its centre
/// on the game screen.
/// </summary>
public class MapRect {
	public Rect					rect;
	public Point2				point;
	public MapConst.PlaceKind	placeKind;
	public Vector3				WorldPos;
	public bool					isSoulCrystal;
	public bool					CharaPut	= true;
	//	3x3に広げて置けるか
	public bool					WidePut;

	public MapRect( Point2 point, MapConst.PlaceKind kind, Vector3 world_pos, bool soul_crystal ) {
		this.point		= point;
		this.rect		= new Rect( point.x - 0.5f, point.y - 0.5f, 1f, 1f );
		this.placeKind	= kind;
		this.WorldPos	= world_pos;
		this.isSoulCrystal	= soul_crystal;
	}

	/// <summary>
	/// Dolls stand on the cells of towers, and on the soul crystal when an item is used on it.
	/// </summary>
	public bool isSetTower {
		get { return placeKind == MapConst.PlaceKind.SetTower; }
	}

	/// <summary>
	/// Enemies walk the floor, their sortie cells and the crystal's cell.
	/// </summary>
	public bool isRoad {
		get {
			return placeKind == MapConst.PlaceKind.Floot || placeKind == MapConst.PlaceKind.EnemyPos
				|| placeKind == MapConst.PlaceKind.Treasure || isSoulCrystal;
		}
	}
}
