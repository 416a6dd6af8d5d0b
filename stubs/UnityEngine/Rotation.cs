// Stands in for the Unity engine: rotations and 4x4 matrices (Unity's conventions: Euler angles in
// degrees applied z, then x, then y; column vectors).
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float	x;
		public float	y;
		public float	z;
		public float	w;

		public Quaternion( float x, float y, float z, float w )
		{
			this.x	= x;
			this.y	= y;
			this.z	= z;
			this.w	= w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion( 0, 0, 0, 1 ); }
		}

		public static Quaternion AngleAxis( float angle, Vector3 axis )
		{
			Vector3	n	= axis.normalized;
			double	half	= angle * Math.PI / 360;
			float	s	= ( float )Math.Sin( half );
			return new Quaternion( n.x * s, n.y * s, n.z * s, ( float )Math.Cos( half ) );
		}

		public static Quaternion Euler( float x, float y, float z )
		{
			return AngleAxis( y, Vector3.up ) * AngleAxis( x, Vector3.right ) * AngleAxis( z, Vector3.forward );
		}

		public static Quaternion Euler( Vector3 euler )
		{
			return Euler( euler.x, euler.y, euler.z );
		}

		// Turns forward (z) to the direction, keeping up (y) as near to the world's up as it can.
		internal static Quaternion lookRotation( Vector3 forward )
		{
			Vector3	f	= forward.normalized;
			Vector3	r	= Vector3.Cross( Vector3.up, f ).normalized;
			if ( r.sqrMagnitude < 1e-6f ) {
				r	= Vector3.right;
			}
			Vector3	u	= Vector3.Cross( f, r );
			double	trace	= r.x + u.y + f.z;
			if ( trace > 0 ) {
				double	s	= Math.Sqrt( trace + 1 ) * 2;
				return new Quaternion( ( float )( ( u.z - f.y ) / s ), ( float )( ( f.x - r.z ) / s ), ( float )( ( r.y - u.x ) / s ), ( float )( s / 4 ) );
			}
			if ( r.x > u.y && r.x > f.z ) {
				double	s	= Math.Sqrt( 1 + r.x - u.y - f.z ) * 2;
				return new Quaternion( ( float )( s / 4 ), ( float )( ( u.x + r.y ) / s ), ( float )( ( f.x + r.z ) / s ), ( float )( ( u.z - f.y ) / s ) );
			}
			if ( u.y > f.z ) {
				double	s	= Math.Sqrt( 1 + u.y - r.x - f.z ) * 2;
				return new Quaternion( ( float )( ( u.x + r.y ) / s ), ( float )( s / 4 ), ( float )( ( f.y + u.z ) / s ), ( float )( ( f.x - r.z ) / s ) );
			}
			double	t	= Math.Sqrt( 1 + f.z - r.x - u.y ) * 2;
			return new Quaternion( ( float )( ( f.x + r.z ) / t ), ( float )( ( f.y + u.z ) / t ), ( float )( t / 4 ), ( float )( ( r.y - u.x ) / t ) );
		}

		public static Quaternion Inverse( Quaternion q )
		{
			return new Quaternion( -q.x, -q.y, -q.z, q.w );
		}

		public Vector3 eulerAngles
		{
			get {
				double	sx	= 2 * ( w * x - y * z );
				double	ax	= Math.Abs( sx ) >= 1 ? Math.PI / 2 * Math.Sign( sx ) : Math.Asin( sx );
				double	ay	= Math.Atan2( 2 * ( w * y + x * z ), 1 - 2 * ( x * x + y * y ) );
				double	az	= Math.Atan2( 2 * ( w * z + x * y ), 1 - 2 * ( x * x + z * z ) );
				return new Vector3( degrees( ax ), degrees( ay ), degrees( az ) );
			}
		}

		static float degrees( double rad )
		{
			double	d	= rad * 180 / Math.PI;
			return ( float )( d < 0 ? d + 360 : d );
		}

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Quaternion	r	= q * new Quaternion( v.x, v.y, v.z, 0 ) * Inverse( q );
			return new Vector3( r.x, r.y, r.z );
		}
	}

	public struct Matrix4x4
	{
		float[]	m;

		float this[ int row, int col ]
		{
			// A matrix that has never been written reads as identity, so new Matrix4x4() and
			// default are identity here, unlike Unity, where they are all zeros.
			get { return m == null ? ( row == col ? 1 : 0 ) : m[ row * 4 + col ]; }
			set {
				if ( m == null ) {
					m	= new float[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 };
				}
				m[ row * 4 + col ]	= value;
			}
		}

		public static Matrix4x4 identity
		{
			get { return new Matrix4x4(); }
		}

		public static Matrix4x4 TRS( Vector3 pos, Quaternion q, Vector3 s )
		{
			Matrix4x4	r	= new Matrix4x4();
			Vector3[]	axes	= { q * Vector3.right * s.x, q * Vector3.up * s.y, q * Vector3.forward * s.z };
			for ( int c = 0; c < 3; c++ ) {
				r[ 0, c ]	= axes[ c ].x;
				r[ 1, c ]	= axes[ c ].y;
				r[ 2, c ]	= axes[ c ].z;
			}
			r[ 0, 3 ]	= pos.x;
			r[ 1, 3 ]	= pos.y;
			r[ 2, 3 ]	= pos.z;
			return r;
		}

		public static Matrix4x4 operator *( Matrix4x4 a, Matrix4x4 b )
		{
			Matrix4x4	r	= new Matrix4x4();
			for ( int i = 0; i < 4; i++ ) {
				for ( int j = 0; j < 4; j++ ) {
					float	sum	= 0;
					for ( int k = 0; k < 4; k++ ) {
						sum	+= a[ i, k ] * b[ k, j ];
					}
					r[ i, j ]	= sum;
				}
			}
			return r;
		}

		public Vector3 MultiplyPoint( Vector3 p )
		{
			// This ignores the bottom row, as Unity's MultiplyPoint3x4 does. Unity's MultiplyPoint
			// also divides by w, which matters only for projective matrices.
			return MultiplyVector( p ) + new Vector3( this[ 0, 3 ], this[ 1, 3 ], this[ 2, 3 ] );
		}

		public Vector3 MultiplyVector( Vector3 v )
		{
			return new Vector3(
				this[ 0, 0 ] * v.x + this[ 0, 1 ] * v.y + this[ 0, 2 ] * v.z,
				this[ 1, 0 ] * v.x + this[ 1, 1 ] * v.y + this[ 1, 2 ] * v.z,
				this[ 2, 0 ] * v.x + this[ 2, 1 ] * v.y + this[ 2, 2 ] * v.z );
		}

		// The inverse of an affine matrix (rotation, scale and translation).
		public Matrix4x4 inverse
		{
			get {
				float	a = this[ 0, 0 ], b = this[ 0, 1 ], c = this[ 0, 2 ];
				float	d = this[ 1, 0 ], e = this[ 1, 1 ], f = this[ 1, 2 ];
				float	g = this[ 2, 0 ], h = this[ 2, 1 ], i = this[ 2, 2 ];
				float	det	= a * ( e * i - f * h ) - b * ( d * i - f * g ) + c * ( d * h - e * g );
				Matrix4x4	r	= new Matrix4x4();
				if ( Math.Abs( det ) < 1e-12f ) {
					return r;
				}
				r[ 0, 0 ] = ( e * i - f * h ) / det; r[ 0, 1 ] = ( c * h - b * i ) / det; r[ 0, 2 ] = ( b * f - c * e ) / det;
				r[ 1, 0 ] = ( f * g - d * i ) / det; r[ 1, 1 ] = ( a * i - c * g ) / det; r[ 1, 2 ] = ( c * d - a * f ) / det;
				r[ 2, 0 ] = ( d * h - e * g ) / det; r[ 2, 1 ] = ( b * g - a * h ) / det; r[ 2, 2 ] = ( a * e - b * d ) / det;
				Vector3	t	= r.MultiplyVector( new Vector3( this[ 0, 3 ], this[ 1, 3 ], this[ 2, 3 ] ) );
				r[ 0, 3 ]	= -t.x;
				r[ 1, 3 ]	= -t.y;
				r[ 2, 3 ]	= -t.z;
				return r;
			}
		}
	}
}
