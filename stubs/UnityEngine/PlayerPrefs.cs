// Stands in for the Unity engine: PlayerPrefs, kept in PlayerPrefs.json in the player's data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string>	values;

		static string file
		{
			get { return Path.Combine( Path.GetDirectoryName( Application.persistentDataPath ), "PlayerPrefs.json" ); }
		}

		static Dictionary<string, string> all
		{
			get {
				if ( values == null ) {
					values	= File.Exists( file ) ? JsonSerializer.Deserialize<Dictionary<string, string>>( File.ReadAllText( file ) ) : new Dictionary<string, string>();
				}
				return values;
			}
		}

		internal static void reset()
		{
			values	= null;
		}

		static void set( string key, string value )
		{
			all[ key ]	= value;
			// Each set rewrites the whole file at once, unlike Unity, which writes its prefs on
			// Save or when the player quits.
			File.WriteAllText( file, JsonSerializer.Serialize( all ) );
		}

		public static void SetInt( string key, int value )
		{
			set( key, value.ToString() );
		}

		public static int GetInt( string key )
		{
			return GetInt( key, 0 );
		}

		public static int GetInt( string key, int defaultValue )
		{
			string	v;
			int		i;
			return all.TryGetValue( key, out v ) && int.TryParse( v, out i ) ? i : defaultValue;
		}

		public static void SetString( string key, string value )
		{
			set( key, value );
		}

		public static string GetString( string key )
		{
			return GetString( key, "" );
		}

		public static string GetString( string key, string defaultValue )
		{
			string	v;
			return all.TryGetValue( key, out v ) ? v : defaultValue;
		}
	}
}
