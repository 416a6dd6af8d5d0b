// Stands in for the game's server: the summoning (gacha). The menu is the server's own; a draw picks
// a rarity by the gacha's rates, then one of the master units of that rarity (the enemies of the
// quest maps aside) with even chances.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		// The gachas: id (its millions are the kind, as the client reads it: 1 normal, 2 rare, 3
		// event), name, price in stones, tickets and gacha points (0: not for that), and the rates
		// of the rarities.
		static readonly JsonArray	Gachas	= new JsonArray(
			new JsonObject { [ "id" ] = 1000001, [ "name" ] = "ノーマル召喚", [ "content" ] = "gacha_normal", [ "holystone" ] = 0, [ "rareticket" ] = 0, [ "gachapoint" ] = 200, [ "rarity" ] = 1,
				[ "rates" ] = new JsonObject { [ "N" ] = 70, [ "HN" ] = 25, [ "R" ] = 5 } },
			new JsonObject { [ "id" ] = 2000001, [ "name" ] = "レア召喚", [ "content" ] = "gacha_rare", [ "holystone" ] = 5, [ "rareticket" ] = 1, [ "gachapoint" ] = 0, [ "rarity" ] = 3,
				[ "rates" ] = new JsonObject { [ "R" ] = 60, [ "HR" ] = 25, [ "SR" ] = 10, [ "SSR" ] = 4, [ "L" ] = 1 } },
			new JsonObject { [ "id" ] = 3000001, [ "name" ] = "イベント召喚", [ "content" ] = "gacha_event", [ "holystone" ] = 5, [ "rareticket" ] = 0, [ "gachapoint" ] = 0, [ "rarity" ] = 4,
				[ "rates" ] = new JsonObject { [ "HR" ] = 50, [ "SR" ] = 35, [ "SSR" ] = 12, [ "L" ] = 3 } } );

		[Route( "gacha/menu" )]
		static JsonNode gachaMenu( Call c )
		{
			JsonArray	menu	= new JsonArray();
			foreach ( JsonNode g in Gachas ) {
				JsonObject	item	= g.DeepClone().AsObject();
				item.Remove( "rates" );
				item[ "free" ]			= 0;
				item[ "starttime" ]		= "2000-01-01 00:00:00";
				item[ "endtime" ]		= "2099-12-31 23:59:59";
				item[ "chara_intro" ]	= new JsonArray();
				menu.Add( item );
			}
			return new JsonObject { [ "summon" ] = menu };
		}

		/// <summary>
		/// Draws from gacha_id. It is paid as the client pays it: in tickets when the gacha takes
		/// them and the player has enough, else in stones, else in gacha points; type 2 draws as
		/// many times as the player can pay up to 10, any other type once. The units must fit into
		/// the box.
		/// </summary>
		[Route( "gacha/draw" )]
		static JsonNode gachaDraw( Call c )
		{
			JsonNode	g	= Gachas.FirstOrDefault( x => num( x, "id" ).ToString() == c[ "gacha_id" ] );
			if ( g == null ) {
				throw new ApiError( Errors.BadRequest );
			}
			JsonObject	s	= status( c );
			string	pay	= null;
			foreach ( string p in new[] { "rareticket", "holystone", "gachapoint" } ) {
				if ( num( g, p ) > 0 && num( s, p ) >= num( g, p ) ) {
					pay	= p;
					break;
				}
			}
			if ( pay == null ) {
				throw new ApiError( Errors.Shortage );
			}
			int	price	= num( g, pay );
			int	count	= c[ "type" ] == "2" ? Math.Min( 10, num( s, pay ) / price ) : 1;
			if ( units( c ).Count + count > num( s, "puppetmax" ) ) {
				throw new ApiError( Errors.Full );
			}
			spend( s, pay, price * count );

			HashSet<int>	enemies	= new HashSet<int>( c.server.contents.table( "quest_stage" ).SelectMany( st => st[ "maps" ].AsArray() )
				.SelectMany( m => m[ "encount" ].AsArray().Concat( m[ "summon_encount" ].AsArray() ) ).Select( e => num( e, "mst_id" ) ) );
			List<JsonNode>	pool	= c.server.contents.table( "unit" ).Where( u => !enemies.Contains( num( u, "id" ) ) ).ToList();
			JsonObject	rates	= g[ "rates" ].AsObject();
			JsonArray	drawn	= new JsonArray();
			for ( int i = 0; i < count; i++ ) {
				int	roll	= random.Next( rates.Sum( r => num( rates, r.Key ) ) );
				string	rarity	= rates.First( r => ( roll -= num( rates, r.Key ) ) < 0 ).Key;
				List<JsonNode>	candidates	= pool.Where( u => ( string )u[ "rarity" ] == rarity ).ToList();
				if ( candidates.Count == 0 ) {
					candidates	= pool;
				}
				drawn.Add( newUnit( c.player, num( candidates[ random.Next( candidates.Count ) ], "id" ) ).DeepClone() );
			}
			return new JsonObject { [ "puppet" ] = drawn, [ "player" ] = s.DeepClone() };
		}
	}
}
