// Stands in for the Unity engine: Mathf, Random, Color, Rect, Bounds, Ray and LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float	PI	= ( float )Math.PI;
		public const float	Rad2Deg	= 180f / PI;

		public static float Abs( float f ) { return Math.Abs( f ); }
		public static float Sqrt( float f ) { return ( float )Math.Sqrt( f ); }
		public static float Sin( float f ) { return ( float )Math.Sin( f ); }
		public static float Cos( float f ) { return ( float )Math.Cos( f ); }
		public static float Floor( float f ) { return ( float )Math.Floor( f ); }
		public static float Min( float a, float b ) { return a < b ? a : b; }
		public static int Min( int a, int b ) { return a < b ? a : b; }
		public static float Max( float a, float b ) { return a > b ? a : b; }
		public static int Max( int a, int b ) { return a > b ? a : b; }
		public static int Abs( int i ) { return Math.Abs( i ); }
		public static float Atan2( float y, float x ) { return ( float )Math.Atan2( y, x ); }
		public static int FloorToInt( float f ) { return ( int )Math.Floor( f ); }
		public static int CeilToInt( float f ) { return ( int )Math.Ceiling( f ); }
		public static int RoundToInt( float f ) { return ( int )Math.Round( f, MidpointRounding.ToEven ); }

		public static float Clamp( float value, float min, float max )
		{
			return value < min ? min : ( value > max ? max : value );
		}

		public static int Clamp( int value, int min, int max )
		{
			return value < min ? min : ( value > max ? max : value );
		}

		public static bool Approximately( float a, float b )
		{
			return Math.Abs( b - a ) < Math.Max( 1e-6f * Math.Max( Math.Abs( a ), Math.Abs( b ) ), 1.1e-44f * 8 );
		}
	}

	public static class Random
	{
		static System.Random	rng	= new System.Random();

		// min inclusive, max exclusive.
		public static int Range( int min, int max )
		{
			return max <= min ? min : rng.Next( min, max );
		}

		// Both ends inclusive.
		public static float Range( float min, float max )
		{
			return min + ( float )rng.NextDouble() * ( max - min );
		}
	}

	public struct Color
	{
		public float	r;
		public float	g;
		public float	b;
		public float	a;

		public Color( float r, float g, float b, float a )
		{
			this.r	= r;
			this.g	= g;
			this.b	= b;
			this.a	= a;
		}

		public Color( float r, float g, float b ) : this( r, g, b, 1 )
		{
		}

		public static Color white	{ get { return new Color( 1, 1, 1, 1 ); } }
		public static Color red		{ get { return new Color( 1, 0, 0, 1 ); } }

		public static implicit operator Vector4( Color c ) { return new Vector4( c.r, c.g, c.b, c.a ); }
		public static implicit operator Color( Vector4 v ) { return new Color( v.x, v.y, v.z, v.w ); }

		public override string ToString()
		{
			return string.Format( "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a );
		}
	}

	public struct Rect
	{
		public float	x;
		public float	y;
		public float	width;
		public float	height;

		public Rect( float x, float y, float width, float height )
		{
			this.x		= x;
			this.y		= y;
			this.width	= width;
			this.height	= height;
		}

		public Rect( Vector2 position, Vector2 size ) : this( position.x, position.y, size.x, size.y )
		{
		}

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }

		public Vector2 center
		{
			get { return new Vector2( x + width / 2, y + height / 2 ); }
			set {
				x	= value.x - width / 2;
				y	= value.y - height / 2;
			}
		}

		public override string ToString()
		{
			return string.Format( "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height );
		}
	}

	public struct Bounds
	{
		Vector3	m_center;
		Vector3	m_extents;

		public Bounds( Vector3 center, Vector3 size )
		{
			m_center	= center;
			m_extents	= size * 0.5f;
		}

		public Vector3 center	{ get { return m_center; } set { m_center = value; } }
		public Vector3 size		{ get { return m_extents * 2; } set { m_extents = value * 0.5f; } }
		public Vector3 min		{ get { return m_center - m_extents; } }
		public Vector3 max		{ get { return m_center + m_extents; } }

		public void Encapsulate( Bounds bounds )
		{
			Vector3	lo	= new Vector3( Math.Min( min.x, bounds.min.x ), Math.Min( min.y, bounds.min.y ), Math.Min( min.z, bounds.min.z ) );
			Vector3	hi	= new Vector3( Math.Max( max.x, bounds.max.x ), Math.Max( max.y, bounds.max.y ), Math.Max( max.z, bounds.max.z ) );
			m_center	= ( lo + hi ) * 0.5f;
			m_extents	= ( hi - lo ) * 0.5f;
		}
	}

	public struct Ray
	{
		public Vector3 origin		{ get; set; }
		public Vector3 direction	{ get; set; }

		public Ray( Vector3 origin, Vector3 direction )
		{
			this.origin		= origin;
			this.direction	= direction.normalized;
		}
	}

	public struct LayerMask
	{
		static readonly List<string>	names	= new List<string> { "Default" };

		// Layers are numbered in the order that their names are first asked for.
		public static int NameToLayer( string layerName )
		{
			// A name not seen before gets the next free number here, where Unity gives -1 for a
			// layer name that the project does not define.
			if ( !names.Contains( layerName ) ) {
				names.Add( layerName );
			}
			return names.IndexOf( layerName );
		}
	}
}
