// Stands in for the game's server: the units. An enhance feeds material units to a base unit for
// exp and coins, by the master tables as the client's StatusCalculate counts them; a class change
// turns a unit into its class-changed master unit for materials and coins; a sale takes units out
// of the box for coins; a box extension buys room with stones.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		// What the box grows by on each extension.
		const int	BoxExtension	= 5;

		// The row of the table for that rarity with the highest level up to level, or null.
		static JsonNode byLevel( JsonArray table, string rarity, int level )
		{
			return table.Where( r => ( rarity == null || ( string )r[ "rarity" ] == rarity ) && num( r, "level" ) <= level )
				.OrderBy( r => num( r, "level" ) ).LastOrDefault();
		}

		// The units of the call's comma-separated field, each once.
		static List<long> unitIds( Call c, string key )
		{
			return ( c[ key ] ?? "" ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Select( long.Parse ).Distinct().ToList();
		}

		// The units in the player's parties.
		static HashSet<long> partyUnits( Call c )
		{
			return new HashSet<long>( decks( c.player ).SelectMany( d => d[ "unit_id" ].AsArray() ).Select( i => lng( i ) ) );
		}

		/// <summary>
		/// Feeds the materials (material_ids, comma-separated) to base_id. A material gives its
		/// master's enhance_exp, or by enhance_exp.json that of its rarity and level, half as much
		/// again when it is of the base's attribute; the coins are the base rarity's rate_coin times
		/// the exp times the base_coin of enhance_coin_coefficient.json. Materials may be in no
		/// party, the base may not be at its top level.
		/// </summary>
		[Route( "unit/enhance" )]
		static JsonNode enhance( Call c )
		{
			long	baseId;
			long.TryParse( c[ "base_id" ], out baseId );
			JsonObject	b		= unit( c, baseId );
			JsonObject	bm		= masterUnit( c, num( b, "mst_id" ) );
			List<long>	ids		= unitIds( c, "material_ids" );
			HashSet<long>	used	= partyUnits( c );
			if ( ids.Count == 0 || ids.Contains( baseId ) || ids.Any( used.Contains ) || num( b, "level" ) >= num( bm, "max_level" ) ) {
				throw new ApiError( Errors.BadRequest );
			}
			List<JsonObject>	foods	= ids.Select( id => unit( c, id ) ).ToList();
			JsonArray	expTable	= c.server.contents.table( "enhance_exp" );
			int	exp	= 0;
			foreach ( JsonObject f in foods ) {
				JsonObject	fm	= masterUnit( c, num( f, "mst_id" ) );
				int	e	= fm[ "enhance_exp" ] != null && num( fm, "enhance_exp" ) >= 0 ? num( fm, "enhance_exp" )
						: num( byLevel( expTable, ( string )fm[ "rarity" ], num( f, "level" ) ), "exp" );
				exp	+= ( string )fm[ "zokusei" ] == ( string )bm[ "zokusei" ] ? ( int )( e * 1.5f ) : e;
			}
			JsonNode	rate	= row( c, "enhance_rarity", "rarity", ( string )bm[ "rarity" ] );
			JsonNode	coef	= row( c, "enhance_coin_coefficient", "kind", "enhance" );
			double		baseCoin	= coef == null ? 0.1 : double.Parse( coef[ "base_coin" ].ToJsonString(), System.Globalization.CultureInfo.InvariantCulture );
			spend( status( c ), "coin", ( int )( double.Parse( rate[ "rate_coin" ].ToJsonString(), System.Globalization.CultureInfo.InvariantCulture ) * exp * baseCoin ) );
			foreach ( JsonObject f in foods ) {
				units( c ).Remove( f );
			}
			addUnitExp( c, b, exp );
			return playerData( c );
		}

		/// <summary>
		/// Changes base_id into its class-changed master unit: the unit of the same attribute and
		/// number at the next rarity (the second digit of a master id). It spends the materials of
		/// class_change_material.json for the unit's rarity and attribute and the coins of
		/// class_change_coin.json for its rarity; a unit without that master or without materials
		/// doesn't change. The unit keeps its id, level and exp. The reply holds the unit before and
		/// after, and the player's data less the materials, which the client takes off itself.
		/// </summary>
		[Route( "unit/class_change" )]
		static JsonNode classChange( Call c )
		{
			long	baseId;
			long.TryParse( c[ "base_id" ], out baseId );
			JsonObject	b		= unit( c, baseId );
			JsonObject	bm		= masterUnit( c, num( b, "mst_id" ) );
			JsonObject	am		= row( c, "unit", "id", ( num( b, "mst_id" ) + 1000000 ).ToString() );
			JsonObject	coin	= row( c, "class_change_coin", "rarity", ( string )bm[ "rarity" ] );
			List<JsonNode>	needs	= c.server.contents.table( "class_change_material" )
				.Where( r => ( string )r[ "rarity" ] == ( string )bm[ "rarity" ] && ( string )r[ "attribute" ] == ( string )bm[ "zokusei" ] && num( r, "amount" ) > 0 ).ToList();
			if ( am == null || coin == null || needs.Count == 0 ) {
				throw new ApiError( Errors.BadRequest );
			}
			JsonArray	held	= c.player[ "cc_materials" ].AsArray();
			List<JsonObject>	have	= needs.Select( r => held.FirstOrDefault( m => ( string )m[ "cc_material" ] == ( string )r[ "material_kind" ] ) as JsonObject ).ToList();
			for ( int i = 0; i < needs.Count; i++ ) {
				if ( have[ i ] == null || num( have[ i ], "num" ) < num( needs[ i ], "amount" ) ) {
					throw new ApiError( Errors.Shortage );
				}
			}
			spend( status( c ), "coin", num( coin, "coin" ) );
			for ( int i = 0; i < needs.Count; i++ ) {
				add( have[ i ], "num", -num( needs[ i ], "amount" ) );
			}
			JsonNode	before	= b.DeepClone();
			b[ "mst_id" ]	= num( am, "id" );
			addBook( c.player, num( am, "id" ) );
			JsonObject	reply	= playerData( c );
			reply.Remove( "cc_material" );
			reply[ "before" ]	= before;
			reply[ "after" ]	= b.DeepClone();
			return reply;
		}

		/// <summary>
		/// Sells the units (unit_ids, comma-separated) for their prices, as the client's
		/// ui_dollmenu_sale.CharaPrice counts them: the rate_coin of enhance_rarity.json for the
		/// unit's rarity times the base_coin of enhance_coin_spend.json for its level. The units
		/// must be the player's and in no party.
		/// </summary>
		[Route( "unit/sale" )]
		static JsonNode sale( Call c )
		{
			List<long>	ids		= unitIds( c, "unit_ids" );
			if ( ids.Count == 0 || ids.Any( partyUnits( c ).Contains ) ) {
				throw new ApiError( Errors.BadRequest );
			}
			List<JsonObject>	sold	= ids.Select( id => unit( c, id ) ).ToList();
			JsonArray	spendTable	= c.server.contents.table( "enhance_coin_spend" );
			foreach ( JsonObject u in sold ) {
				JsonObject	m	= masterUnit( c, num( u, "mst_id" ) );
				float	rate	= float.Parse( row( c, "enhance_rarity", "rarity", ( string )m[ "rarity" ] )[ "rate_coin" ].ToJsonString(), System.Globalization.CultureInfo.InvariantCulture );
				float	coin	= float.Parse( byLevel( spendTable, null, num( u, "level" ) )[ "base_coin" ].ToJsonString(), System.Globalization.CultureInfo.InvariantCulture );
				add( status( c ), "coin", ( int )( rate * coin ) );
				units( c ).Remove( u );
			}
			return playerData( c );
		}

		// Makes the box bigger for the stones that use_stone.json sets, up to limit.json's max_dollbox.
		[Route( "unit/box_extend" )]
		static JsonNode boxExtend( Call c )
		{
			JsonObject	s	= status( c );
			if ( num( s, "puppetmax" ) + BoxExtension > num( row( c, "limit", "kind", "max_dollbox" ), "value" ) ) {
				throw new ApiError( Errors.Full );
			}
			spend( s, "holystone", num( row( c, "use_stone", "type", "box_extend" ), "spend_value" ) );
			add( s, "puppetmax", BoxExtension );
			return new JsonObject { [ "player" ] = s.DeepClone() };
		}
	}
}
