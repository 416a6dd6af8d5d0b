// Replaces MiniJSON and the Noah SDK's NewJSON (outside code): the parsing is handed on to
// System.Text.Json, and the values come back as the types that the callers cast to.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		// Objects as Dictionary<string, object>, arrays as List<object>, whole numbers as long,
		// others as double; null when the text is none or no JSON.
		public static object Deserialize( string json )
		{
			if ( json == null ) {
				return null;
			}
			try {
				using ( JsonDocument doc = JsonDocument.Parse( json ) ) {
					return value( doc.RootElement );
				}
			} catch ( JsonException ) {
				return null;
			}
		}

		static object value( JsonElement e )
		{
			switch ( e.ValueKind ) {
			case JsonValueKind.Object:
				Dictionary<string, object>	dict	= new Dictionary<string, object>();
				foreach ( JsonProperty p in e.EnumerateObject() ) {
					dict[ p.Name ]	= value( p.Value );
				}
				return dict;
			case JsonValueKind.Array:
				List<object>	list	= new List<object>();
				foreach ( JsonElement item in e.EnumerateArray() ) {
					list.Add( value( item ) );
				}
				return list;
			case JsonValueKind.String:
				return e.GetString();
			case JsonValueKind.Number:
				long	l;
				return e.TryGetInt64( out l ) ? ( object )l : e.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}

// Objects as Hashtable, arrays as ArrayList and numbers as double; null when the text is no JSON.
public static class NewJSON
{
	public static object JsonDecode( string json )
	{
		return convert( MiniJSON.Json.Deserialize( json ) );
	}

	static object convert( object v )
	{
		if ( v is Dictionary<string, object> ) {
			Hashtable	table	= new Hashtable();
			foreach ( KeyValuePair<string, object> p in ( Dictionary<string, object> )v ) {
				table[ p.Key ]	= convert( p.Value );
			}
			return table;
		}
		if ( v is List<object> ) {
			ArrayList	list	= new ArrayList();
			foreach ( object item in ( List<object> )v ) {
				list.Add( convert( item ) );
			}
			return list;
		}
		if ( v is long ) {
			return ( double )( long )v;
		}
		return v;
	}
}
