/*
 * Turns whitespace-separated text into arrays of float, int or uint, and into Unity Vector2,
 * Vector3 and Vector4 values built from the first numbers that ParseFloat returns.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Calrivio
{
	/// <summary>
	/// Parser
	/// </summary>
	public class Parser
	{
		public Parser()
		{
		}

		/// <summary>
		/// Splitting on space, newline, carriage return and tab leaves empty pieces between runs of
		/// separators, and these are skipped, so "1  2\n3" yields {1, 2, 3}; any other piece that
		/// does not parse throws.
		/// </summary>
		public static float[] ParseFloat( string value )
		{
			List<float>	lst	= new List<float>();

			string[]	splitted	= value.Split( new char[] { ' ', '\n', '\r', '\t' } );
			foreach ( string seg in splitted ) {
				if ( string.IsNullOrEmpty( seg ) )	{
					continue;
				}
				lst.Add( float.Parse( seg ) );
			}

			return lst.ToArray();
		}

		public static int[] ParseInt( string value )
		{
			List<int>	lst	= new List<int>();

			string[]	splitted	= value.Split( new char[] { ' ', '\n', '\r', '\t' } );
			foreach ( string seg in splitted ) {
				if ( string.IsNullOrEmpty( seg ) )	{
					continue;
				}
				lst.Add( int.Parse( seg ) );
			}

			return lst.ToArray();
		}

		public static uint[] ParseUint( string value )
		{
			List<uint>	lst	= new List<uint>();

			string[]	splitted	= value.Split( new char[] { ' ', '\n', '\r', '\t' } );
			foreach ( string seg in splitted ) {
				if ( string.IsNullOrEmpty( seg ) )	{
					continue;
				}
				lst.Add( uint.Parse( seg ) );
			}

			return lst.ToArray();
		}

		/// <summary>
		/// The text needs at least two numbers; values past the second are ignored, and fewer throw
		/// an index error.
		/// </summary>
		public static Vector2 ParseVector2( string value )
		{
			float[]	f	= ParseFloat( value );
			return new Vector2( f[ 0 ], f[ 1 ] );
		}
		public static Vector3 ParseVector3( string value )
		{
			float[]	f	= ParseFloat( value );
			return new Vector3( f[ 0 ], f[ 1 ], f[ 2 ] );
		}
		public static Vector4 ParseVector4( string value )
		{
			float[]	f	= ParseFloat( value );
			return new Vector4( f[ 0 ], f[ 1 ], f[ 2 ], f[ 3 ] );
		}
	}
} // namespace
