// Stands in for the game's server: the units. An enhance feeds material units to a base unit for
// exp and coins, by the master tables as the client's StatusCalculate counts them; a box extension
// buys room with stones.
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
			List<long>	ids		= ( c[ "material_ids" ] ?? "" ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Select( long.Parse ).Distinct().ToList();
			HashSet<long>	used	= new HashSet<long>( decks( c.player ).SelectMany( d => d[ "unit_id" ].AsArray() ).Select( i => lng( i ) ) );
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
