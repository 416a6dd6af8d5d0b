/// <summary>
/// A cell of the battle map: x counts the columns rightwards and y the rows downwards from the
/// map's top-left cell, as the map's layers list them.
/// </summary>
public struct Point2 {
	public int	x;
	public int	y;

	public Point2( int x, int y ) {
		this.x	= x;
		this.y	= y;
	}

	public static bool operator ==( Point2 a, Point2 b ) {
		return a.x == b.x && a.y == b.y;
	}

	public static bool operator !=( Point2 a, Point2 b ) {
		return !( a == b );
	}

	public override bool Equals( object obj ) {
		return obj is Point2 && this == ( Point2 )obj;
	}

	public override int GetHashCode() {
		return x * 1000 + y;
	}
}
