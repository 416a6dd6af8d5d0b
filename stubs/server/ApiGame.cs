// Stands in for the game's server: the games. A request spends the map's stamina and draws the
// map's enemies and what they drop; the result gives the exp, the drops picked up, the clear reward
// and the first-clear reward, records the stage clear and opens the next map.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		// The client's UsrGameRequest.eGameType numbers.
		const int	GameQuest		= 0;
		const int	GameEvent		= 1;
		const int	GameTutorial	= 2;
		const int	GameVs			= 3;
		const int	GameMulti		= 5;

		static readonly Random	random	= new Random();

		// Other players, friends first, at most 10, each with the leader of their party.
		[Route( "game/helper" )]
		static JsonNode helper( Call c )
		{
			JsonArray	list	= new JsonArray();
			HashSet<long>	friends	= new HashSet<long>( c.player[ "friends" ].AsArray().Select( f => lng( f ) ) );
			foreach ( JsonObject other in c.server.players.all().Where( p => lng( p[ "player_id" ] ) != c.playerId )
						.OrderBy( p => friends.Contains( lng( p[ "player_id" ] ) ) ? 0 : 1 ).Take( 10 ) ) {
				list.Add( friendStatus( other, c.player ) );
			}
			return new JsonObject { [ "friend" ] = list };
		}

		// The quest map of that id (quest_stage.json), or null.
		static JsonObject questMap( Call c, int mapId )
		{
			foreach ( JsonNode stage in c.server.contents.table( "quest_stage" ) ) {
				JsonNode	map	= stage[ "maps" ].AsArray().FirstOrDefault( m => num( m, "map_id" ) == mapId );
				if ( map != null ) {
					return map.AsObject();
				}
			}
			return null;
		}

		// The map's enemies of one list, each a unit of a level between min and max, in the group of
		// its row (a summoner's enemies: the summoner's tag).
		static JsonArray encounts( JsonNode list, List<JsonObject> enemies )
		{
			JsonArray	result	= new JsonArray();
			foreach ( JsonNode e in list.AsArray() ) {
				for ( int i = 0; i < Math.Max( 1, num( e, "num" ) ); i++ ) {
					JsonObject	unit	= new JsonObject { [ "mst_id" ] = num( e, "mst_id" ), [ "level" ] = random.Next( num( e, "min" ), num( e, "max" ) + 1 ) };
					result.Add( new JsonObject { [ "group" ] = ( string )( e[ "tag" ] ?? e[ "group" ] ), [ "unit" ] = unit } );
					enemies.Add( unit );
				}
			}
			return result;
		}

		// The client's ItemKind numbers of what an enemy carries into the battle (its chip): a skill
		// orb, and the battle items from the holy water to the vigor ball.
		const int	ItemOrb			= 16;
		const int	ItemHolyWater	= 17;
		const int	ItemVigorBall	= 21;

		// The chip of enemy i: in the tutorial each enemy carries an orb, and every third a holy
		// water instead; otherwise one in four carries an orb and one in ten a battle item.
		static JsonObject chip( int type, int i )
		{
			int	kind	= 0;
			if ( type == GameTutorial ) {
				kind	= i % 3 == 2 ? ItemHolyWater : ItemOrb;
			} else {
				int	roll	= random.Next( 20 );
				kind	= roll < 5 ? ItemOrb : roll < 7 ? random.Next( ItemHolyWater, ItemVigorBall + 1 ) : 0;
			}
			return kind == 0 ? null : new JsonObject { [ "enemy_id" ] = i, [ "item_kind" ] = kind, [ "amount" ] = 1 };
		}

		/// <summary>
		/// Starts a game: a quest or event map must be open and its stamina is spent. The enemies
		/// are numbered in order (enemy_id); a third of them drop coins in a wooden box, one in ten
		/// drops itself (the unit as it fights) in a bronze box; some carry a chip (chip). A
		/// multiplayer game is played with the multiplayer party.
		/// </summary>
		[Route( "game/request" )]
		static JsonNode gameRequest( Call c )
		{
			int	type, refMap, mapId;
			long	friendId;
			int.TryParse( c[ "game_type" ], out type );
			int.TryParse( c[ "reference_map_id" ], out refMap );
			int.TryParse( c[ "map_id" ], out mapId );
			long.TryParse( c[ "friend_id" ], out friendId );
			JsonObject	map	= questMap( c, mapId );
			if ( type == GameQuest || type == GameEvent ) {
				JsonArray	clear	= c.player[ "stage_clear" ].AsArray();
				// The first map of a sheet is open before the sheet has a record, as the client
				// counts a sheet without progress at its first map.
				if ( map != null && refMap % 1000000 == 101 && !clear.Any( s => num( s, "map_id" ) == refMap ) ) {
					clear.Add( new JsonObject { [ "map_id" ] = refMap, [ "achievement" ] = 0, [ "date_open" ] = now, [ "date_clear" ] = "0001-01-01 00:00:00" } );
				}
				if ( map == null || !clear.Any( s => num( s, "map_id" ) == refMap ) ) {
					throw new ApiError( Errors.BadRequest );
				}
				spendStamina( status( c ), num( map, "stamina" ) );
			}
			List<JsonObject>	enemies	= new List<JsonObject>();
			JsonArray	encount	= map == null ? new JsonArray() : encounts( map[ "encount" ], enemies );
			JsonArray	summon	= map == null ? new JsonArray() : encounts( map[ "summon_encount" ], enemies );
			JsonArray	drops	= new JsonArray();
			JsonArray	chips	= new JsonArray();
			for ( int i = 0; i < enemies.Count; i++ ) {
				JsonObject	carried	= chip( type, i );
				if ( carried != null ) {
					chips.Add( carried );
				}
				int	roll	= random.Next( 30 );
				if ( roll < 3 ) {
					drops.Add( new JsonObject { [ "id" ] = drops.Count + 1, [ "enemy_id" ] = i, [ "item_kind" ] = ItemUnit, [ "amount" ] = 1, [ "container" ] = 2, [ "mst_id" ] = num( enemies[ i ], "mst_id" ), [ "unit" ] = enemies[ i ].DeepClone() } );
				} else if ( roll < 10 ) {
					drops.Add( new JsonObject { [ "id" ] = drops.Count + 1, [ "enemy_id" ] = i, [ "item_kind" ] = ItemCoin, [ "amount" ] = 50 * num( enemies[ i ], "level" ), [ "container" ] = 1 } );
				}
			}
			JsonObject	friend	= friendId != 0 ? c.server.players.load( friendId ) : null;
			long	gameId	= DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
			c.player[ "game" ]	= new JsonObject {
				[ "game_id" ] = gameId, [ "game_type" ] = type, [ "reference_map_id" ] = refMap, [ "map_id" ] = mapId,
				[ "deck_id" ] = num( status( c ), type == GameMulti ? "select_multi_party" : "select_party" ), [ "drop" ] = drops.DeepClone(),
			};
			return new JsonObject {
				[ "game_id" ] = gameId, [ "encount" ] = encount, [ "summon_encount" ] = summon, [ "drop" ] = drops, [ "chip" ] = chips,
				[ "friend_unit" ] = friend == null ? null : friendStatus( friend, c.player )[ "unit" ]?.DeepClone(),
				[ "player" ] = status( c ).DeepClone(),
			};
		}

		// The game under way; another game_id refuses the call.
		static JsonObject game( Call c )
		{
			JsonNode	g	= c.player[ "game" ];
			if ( g == null || lng( g[ "game_id" ] ) .ToString() != c[ "game_id" ] ) {
				throw new ApiError( Errors.BadRequest );
			}
			return g.AsObject();
		}

		// Going on with a lost game costs the stones that use_stone.json sets for it.
		[Route( "game/continue" )]
		static JsonNode gameContinue( Call c )
		{
			game( c );
			spend( status( c ), "holystone", num( row( c, "use_stone", "type", "stage_continue" ), "spend_value" ) );
			return new JsonObject { [ "player" ] = status( c ).DeepClone() };
		}

		// Adds exp to the player's rank by rankup.json; a new rank refills the stamina to its new
		// maximum.
		static void addPlayerExp( Call c, int value )
		{
			JsonObject	s		= status( c );
			JsonArray	table	= c.server.contents.table( "rankup" );
			int			rank	= num( s, "rank" );
			int			total	= num( table.First( r => num( r, "rank" ) == rank ), "total_exp" ) + num( s, "exp" ) + value;
			JsonNode	now		= table.Where( r => num( r, "total_exp" ) <= total ).OrderBy( r => num( r, "rank" ) ).Last();
			s[ "exp" ]	= total - num( now, "total_exp" );
			if ( num( now, "rank" ) != rank ) {
				s[ "rank" ]				= num( now, "rank" );
				s[ "staminamax" ]		= num( now, "stamina" );
				s[ "stamina" ]			= Math.Max( stamina( s ), num( now, "stamina" ) );
				s[ "stamina_datetime" ]	= Api.now;
			}
		}

		/// <summary>
		/// Adds exp to a unit by enhance_levelup_exp.json: each level takes its row's exp, up to the
		/// unit's max_level, where no exp is kept.
		/// </summary>
		static void addUnitExp( Call c, JsonObject unit, int value )
		{
			JsonObject	mst		= masterUnit( c, num( unit, "mst_id" ) );
			JsonArray	table	= c.server.contents.table( "enhance_levelup_exp" );
			int	level	= num( unit, "level" );
			int	exp		= num( unit, "exp" ) + value;
			while ( level < num( mst, "max_level" ) ) {
				JsonNode	next	= table.FirstOrDefault( r => ( string )r[ "rarity" ] == ( string )mst[ "rarity" ] && num( r, "level" ) == level );
				int	need	= next == null ? 0 : num( next, "exp" );
				if ( exp < need ) {
					break;
				}
				exp	-= need;
				level++;
			}
			unit[ "level" ]	= level;
			unit[ "exp" ]	= level >= num( mst, "max_level" ) ? 0 : exp;
		}

		// Moves the quest progress of the map's sheet on to the map (sheet, stage and map numbers
		// as the reference map id holds them).
		static void advance( JsonObject s, int refMap )
		{
			JsonArray	items	= s[ "library_quest_advance_data" ][ "items" ].AsArray();
			JsonNode	sheet	= items.FirstOrDefault( i => num( i, "sheet_id" ) == refMap / 1000000 );
			if ( sheet == null ) {
				sheet	= new JsonObject { [ "sheet_id" ] = refMap / 1000000 };
				items.Add( sheet );
			}
			sheet[ "advance_stage_number" ]	= refMap % 1000000 / 100;
			sheet[ "advance_map_number" ]	= refMap % 100;
		}

		// The maps of the sheet of that reference map, in stage_management.json's order.
		static List<int> sheetMaps( Call c, int refMap )
		{
			return c.server.contents.table( "stage_management" ).SelectMany( s => s[ "maps" ].AsArray() )
				.Select( m => num( m, "reference_map_id" ) ).Where( id => id / 1000000 == refMap / 1000000 ).ToList();
		}

		/// <summary>
		/// Ends the game under way. The player gets the map's exp (and the party's units as
		/// much), the drops whose ids were picked up, the clear reward (coins ten times the exp, half
		/// as many again with two achievements, a stone with three) and, the first time, a stone for
		/// the first clear; the map is cleared and the next one of its sheet opened.
		/// </summary>
		[Route( "game/result" )]
		static JsonNode gameResult( Call c )
		{
			JsonObject	g		= game( c );
			JsonObject	s		= status( c );
			JsonObject	old		= s.DeepClone().AsObject();
			int			type	= num( g, "game_type" );
			int			refMap	= num( g, "reference_map_id" );
			JsonObject	map		= questMap( c, num( g, "map_id" ) );
			int			exp		= map == null ? 0 : num( map, "map_exp" );
			c.player[ "game" ]	= null;

			HashSet<string>	picked	= new HashSet<string>( ( c[ "items" ] ?? "" ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ) );
			JsonArray	drops	= new JsonArray();
			foreach ( JsonNode d in g[ "drop" ].AsArray().Where( d => picked.Contains( num( d, "id" ).ToString() ) ) ) {
				JsonObject	item	= d.DeepClone().AsObject();
				give( c.player, item );
				drops.Add( item );
			}
			int	achieved	= ( c[ "achievement" ] ?? "" ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Count( a => a != "0" );
			int	coin		= exp * 10;
			addPlayerExp( c, exp );
			add( s, "coin", achieved > 1 ? ( int )( coin * 1.5f ) : coin );
			if ( achieved > 2 ) {
				add( s, "holystone", 1 );
			}

			JsonArray	party	= new JsonArray();
			JsonNode	deck	= decks( c.player ).FirstOrDefault( d => num( d, "deck_id" ) == num( g, "deck_id" ) );
			foreach ( JsonNode id in deck == null ? new JsonArray() : deck[ "unit_id" ].AsArray() ) {
				if ( lng( id ) != 0 ) {
					JsonObject	u	= unit( c, lng( id ) );
					addUnitExp( c, u, exp );
					party.Add( u.DeepClone() );
				}
			}

			bool	first		= false;
			JsonNode	reward	= null;
			if ( type == GameQuest || type == GameEvent ) {
				JsonArray	clear	= c.player[ "stage_clear" ].AsArray();
				JsonObject	rec		= clear.First( r => num( r, "map_id" ) == refMap ).AsObject();
				first	= ( ( string )rec[ "date_clear" ] ).StartsWith( "0001" );
				rec[ "date_clear" ]		= now;
				rec[ "achievement" ]	= num( rec, "achievement" ) | ( ( 1 << achieved ) - 1 );
				List<int>	maps	= sheetMaps( c, refMap );
				int			next	= maps.IndexOf( refMap ) + 1;
				if ( next > 0 && next < maps.Count && !clear.Any( r => num( r, "map_id" ) == maps[ next ] ) ) {
					clear.Add( new JsonObject { [ "map_id" ] = maps[ next ], [ "achievement" ] = 0, [ "date_open" ] = now, [ "date_clear" ] = "0001-01-01 00:00:00" } );
					advance( s, maps[ next ] );
				}
				if ( first ) {
					JsonObject	stone	= new JsonObject { [ "item_kind" ] = ItemStone, [ "amount" ] = 1 };
					give( c.player, stone );
					reward	= new JsonArray( stone );
				}
			}
			JsonObject	reply	= new JsonObject {
				[ "old_player" ]	= old,
				[ "result" ]		= new JsonObject {
					[ "reference_map_id" ] = refMap, [ "player_exp" ] = exp, [ "drop" ] = drops, [ "reward_drop" ] = reward, [ "first_clear" ] = first,
					[ "reward_bonus" ] = new JsonObject { [ "item_kind" ] = ItemCoin, [ "amount" ] = coin },
					[ "achievement_bonus" ] = achieved,
					[ "achievement" ] = new JsonArray( ( c[ "achievement" ] ?? "" ).Split( new[] { ',' }, StringSplitOptions.RemoveEmptyEntries ).Select( a => ( JsonNode )( a != "0" ? 1 : 0 ) ).ToArray() ),
					[ "has_ranking" ] = false, [ "total_damage" ] = field( c, "damage" ), [ "total_cost" ] = field( c, "cost" ),
				},
				[ "player" ]		= s.DeepClone(),
				[ "stage_clear" ]	= new JsonObject { [ "list" ] = c.player[ "stage_clear" ].DeepClone() },
				[ "unit" ]			= party,
			};
			if ( type == GameVs ) {
				JsonObject	win	= new JsonObject { [ "item_kind" ] = ItemCoin, [ "amount" ] = 500 };
				give( c.player, win );
				add( s, "vs_win", 1 );
				s[ "vs_continuity_win" ]	= c[ "retire" ] == "1" ? 0 : num( s, "vs_continuity_win" ) + 1;
				reply[ "oppose" ]	= new JsonObject { [ "map_id" ] = refMap, [ "total_win_cnt" ] = num( s, "vs_win" ), [ "continuity_win_cnt" ] = num( s, "vs_continuity_win" ), [ "win_items" ] = new JsonArray( win ) };
				reply[ "player" ]	= s.DeepClone();
			}
			return reply;
		}
	}
}
