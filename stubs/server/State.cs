// Stands in for the game's server: the player's state and the master data as the calls use them.
// A player's state (Players.cs keeps it) is
//   { player_id, device_id, session_id, status{...}, tutorial_step, units[], next_unit_id,
//     decks[{deck_id, unit_id[5]}], book[mst_id], mails[], next_mail_id, cc_materials[{cc_material,
//     num}], stage_clear[{map_id, achievement, date_open, date_clear}], friends[player_id], friend_requests[player_id], friend_requested[player_id],
//     login{date, continuity_day, total_day}, game{...}, migration_code }
// with status in the keys that UsrPlayerStatusData reads and units in those that UsrUnitData reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		// One stamina point comes back every 300 seconds, as the client counts it.
		const int	StaminaSeconds	= 300;
		public const int	Decks	= 10;

		static JsonObject status( Call c )
		{
			return c.player[ "status" ].AsObject();
		}

		// A number of the state, whether it was read from a file or set by a call.
		static long lng( JsonNode v )
		{
			long	value;
			if ( v == null ) {
				return 0;
			}
			return long.TryParse( v.ToJsonString(), out value ) ? value : ( long )double.Parse( v.ToJsonString(), CultureInfo.InvariantCulture );
		}

		static int num( JsonNode node, string key )
		{
			return ( int )lng( node[ key ] );
		}

		// A number of the call's fields; 0 when it is missing.
		static int field( Call c, string key )
		{
			int	value;
			int.TryParse( c[ key ], out value );
			return value;
		}

		static void add( JsonObject obj, string key, int value )
		{
			obj[ key ]	= num( obj, key ) + value;
		}

		// Takes value of the status' key, or refuses the call when there isn't that much.
		static void spend( JsonObject status, string key, int value )
		{
			if ( num( status, key ) < value ) {
				throw new ApiError( Errors.Shortage );
			}
			add( status, key, -value );
		}

		static DateTime date( JsonNode node )
		{
			return DateTime.ParseExact( ( string )node, "yyyy-MM-dd HH:mm:ss", null );
		}

		// The stamina now, with what came back since it last changed, up to the maximum.
		static int stamina( JsonObject status )
		{
			int	value	= num( status, "stamina" );
			int	max		= num( status, "staminamax" );
			if ( value >= max ) {
				return value;
			}
			int	back	= ( int )( ( DateTime.Now - date( status[ "stamina_datetime" ] ) ).TotalSeconds / StaminaSeconds );
			return Math.Min( max, value + back );
		}

		static void spendStamina( JsonObject status, int value )
		{
			int	now	= stamina( status );
			if ( now < value ) {
				throw new ApiError( Errors.Shortage );
			}
			status[ "stamina" ]				= now - value;
			status[ "stamina_datetime" ]	= Api.now;
		}

		// The master data row of that key's value, or null.
		static JsonObject row( Call c, string table, string key, string value )
		{
			return c.server.contents.table( table ).FirstOrDefault( r => r[ key ].ToString() == value ) as JsonObject;
		}

		static JsonObject masterUnit( Call c, int mstId )
		{
			JsonObject	unit	= row( c, "unit", "id", mstId.ToString() );
			if ( unit == null ) {
				throw new ApiError( Errors.BadRequest );
			}
			return unit;
		}

		static JsonArray units( Call c )
		{
			return c.player[ "units" ].AsArray();
		}

		// The player's unit of that id; a unit that the player doesn't have refuses the call.
		static JsonObject unit( Call c, long unitId )
		{
			JsonObject	found	= units( c ).FirstOrDefault( u => lng( u[ "unit_id" ] ) == unitId ) as JsonObject;
			if ( found == null ) {
				throw new ApiError( Errors.BadRequest );
			}
			return found;
		}

		// A new level 1 unit of that master unit in the player's box and book.
		static JsonObject newUnit( JsonObject player, int mstId, int level = 1 )
		{
			long	id	= lng( player[ "next_unit_id" ] );
			player[ "next_unit_id" ]	= id + 1;
			JsonObject	u	= new JsonObject {
				[ "unit_id" ] = id, [ "player_id" ] = lng( player[ "player_id" ] ), [ "mst_id" ] = mstId,
				[ "level" ] = level, [ "exp" ] = 0, [ "favorite" ] = false,
				[ "ex_hp" ] = 0, [ "ex_atk" ] = 0, [ "ex_def" ] = 0, [ "ex_mdef" ] = 0, [ "ex_wt" ] = 0,
				[ "get_date" ] = Api.now,
			};
			player[ "units" ].AsArray().Add( u );
			addBook( player, mstId );
			return u;
		}

		// The master unit in the player's book, once.
		static void addBook( JsonObject player, int mstId )
		{
			JsonArray	book	= player[ "book" ].AsArray();
			if ( !book.Any( b => lng( b ) == mstId ) ) {
				book.Add( mstId );
			}
		}

		/// <summary>
		/// Gives the player an item ({item_kind, amount, mst_id, cc_material}, kinds as the
		/// client's ItemKind numbers them); a unit comes back in the item under "unit".
		/// </summary>
		static void give( JsonObject player, JsonObject item )
		{
			JsonObject	s		= player[ "status" ].AsObject();
			int			amount	= num( item, "amount" );
			switch ( num( item, "item_kind" ) ) {
			case ItemUnit:
				item[ "unit" ]	= newUnit( player, num( item, "mst_id" ) ).DeepClone();
				break;
			case ItemStone:		add( s, "holystone", amount ); break;
			case ItemCoin:		add( s, "coin", amount ); break;
			case ItemTicket:	add( s, "rareticket", amount ); break;
			case ItemPoint:		add( s, "gachapoint", amount ); break;
			case ItemCcMaterial: {
				JsonArray	materials	= player[ "cc_materials" ].AsArray();
				JsonObject	held		= materials.FirstOrDefault( m => ( string )m[ "cc_material" ] == ( string )item[ "cc_material" ] ) as JsonObject;
				if ( held == null ) {
					held	= new JsonObject { [ "cc_material" ] = ( string )item[ "cc_material" ], [ "num" ] = 0 };
					materials.Add( held );
				}
				add( held, "num", amount );
				break;
			}
			}
		}

		// The client's ItemKind numbers.
		const int	ItemUnit		= 1;
		const int	ItemStone		= 7;
		const int	ItemCoin		= 8;
		const int	ItemTicket		= 9;
		const int	ItemPoint		= 14;
		const int	ItemCcMaterial	= 24;

		// The box's units, less the ones gone from the box since a deck was saved.
		static JsonArray decks( JsonObject player )
		{
			HashSet<long>	owned	= new HashSet<long>( player[ "units" ].AsArray().Select( u => lng( u[ "unit_id" ] ) ) );
			foreach ( JsonNode deck in player[ "decks" ].AsArray() ) {
				JsonArray	ids	= deck[ "unit_id" ].AsArray();
				for ( int i = 0; i < ids.Count; i++ ) {
					if ( !owned.Contains( lng( ids[ i ] ) ) ) {
						ids[ i ]	= 0;
					}
				}
			}
			return player[ "decks" ].AsArray();
		}

		// The player as others see them, with the leader of the chosen party.
		static JsonObject friendStatus( JsonObject other, JsonObject me )
		{
			JsonObject	s		= other[ "status" ].AsObject();
			JsonNode	deck	= decks( other ).FirstOrDefault( d => num( d, "deck_id" ) == num( s, "select_party" ) );
			long		leader	= deck == null ? 0 : lng( deck[ "unit_id" ][ 0 ] );
			JsonNode	unit	= other[ "units" ].AsArray().FirstOrDefault( u => lng( u[ "unit_id" ] ) == leader );
			long		id		= lng( other[ "player_id" ] );
			bool		friend	= me[ "friends" ].AsArray().Any( f => lng( f ) == id );
			bool		request	= me[ "friend_requests" ].AsArray().Any( f => lng( f ) == id );
			return new JsonObject {
				[ "player_id" ] = id, [ "name" ] = ( string )s[ "name" ], [ "rank" ] = num( s, "rank" ),
				[ "last_login" ] = ( string )other[ "last_login" ],
				[ "friend_status" ] = friend ? 1 : request ? 2 : 0,
				[ "unit" ] = unit == null ? null : unit.DeepClone(),
			};
		}
	}
}
