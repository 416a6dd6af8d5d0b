// Stands in for the Unity engine: 2D hit tests against the world rectangles of active, enabled box
// colliders (rotation is not taken into account). There are no 3D colliders here.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		internal virtual Rect worldRect
		{
			get { return new Rect(); }
		}

		public Bounds bounds
		{
			get {
				Rect	r	= worldRect;
				return new Bounds( new Vector3( r.center.x, r.center.y, transform.position.z ), new Vector3( r.width, r.height, 0 ) );
			}
		}

		public bool OverlapPoint( Vector2 point )
		{
			Rect	r	= worldRect;
			return point.x >= r.xMin && point.x <= r.xMax && point.y >= r.yMin && point.y <= r.yMax;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		Vector2	m_size	= Vector2.one;

		public Vector2 size
		{
			get { return m_size; }
			set { m_size = value; }
		}

		// Unity 4's name for the offset from the object's position.
		public Vector2 center { get; set; }

		internal override Rect worldRect
		{
			get {
				Vector3	c	= transform.position + Vector3.Scale( center, transform.lossyScale );
				Vector3	s	= transform.lossyScale;
				float	w	= System.Math.Abs( m_size.x * s.x );
				float	h	= System.Math.Abs( m_size.y * s.y );
				return new Rect( c.x - w / 2, c.y - h / 2, w, h );
			}
		}
	}

	public static class Physics2D
	{
		// Of the colliders at the point, the one with the lowest z; of those, the one made last.
		public static Collider2D OverlapPoint( Vector2 point )
		{
			Collider2D	best	= null;
			foreach ( GameObject root in new List<GameObject>( Engine.rootObjects ) ) {
				foreach ( Collider2D c in root.GetComponentsInChildren<Collider2D>( false ) ) {
					if ( !c.enabled || !c.OverlapPoint( point ) ) {
						continue;
					}
					if ( best == null || c.transform.position.z < best.transform.position.z
						|| ( c.transform.position.z == best.transform.position.z && c.GetHashCode() > best.GetHashCode() ) ) {
						best	= c;
					}
				}
			}
			return best;
		}
	}

	public class Collider : Component
	{
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
	}

	public static class Physics
	{
		public static bool Raycast( Ray ray, out RaycastHit hitInfo )
		{
			hitInfo	= new RaycastHit();
			return false;
		}
	}
}
