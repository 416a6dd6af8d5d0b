// Stands in for the game's server: making a player, signing in and out, loading the player's data,
// what the client changes of it (name, parties, tutorial), and moving a player to another device.
using System;
using System.Linq;
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		// The units that a new player starts with, in the first party: the tutorial's party.
		static readonly int[]	StartUnits	= { 31000800, 11000200, 21000500, 41000200 };
		// The first map of the quest, open from the start (sheet 1, stage 1, map 1).
		const int	FirstMap		= 1000101;
		// Clearing this map opens multiplayer.
		public const int	MultiOpenMap	= 1000103;

		/// <summary>
		/// A new player at rank 1, with a full stamina, the starting coins and stones, the
		/// tutorial's units in party 1, the materials of one class change (that of the fire doll
		/// 11000200), the first map open and a welcome mail.
		/// </summary>
		[Route( "player/create" )]
		static JsonNode create( Call c )
		{
			long	id	= c.server.players.newId();
			JsonObject	player	= new JsonObject {
				[ "player_id" ]		= id,
				[ "device_id" ]		= c[ "device_id" ] ?? "",
				[ "session_id" ]	= Guid.NewGuid().ToString( "N" ),
				[ "status" ]		= new JsonObject {
					[ "player_id" ]			= id,
					[ "name" ]				= c[ "name" ] ?? "",
					[ "attribute" ]			= 0,
					[ "rank" ]				= 1,
					[ "exp" ]				= 0,
					[ "cost" ]				= 0,
					[ "staminamax" ]		= 10,
					[ "stamina" ]			= 10,
					[ "stamina_datetime" ]	= now,
					[ "coin" ]				= 1000,
					[ "holystone" ]			= 5,
					[ "gachapoint" ]		= 0,
					[ "rareticket" ]		= 0,
					[ "puppetmax" ]			= 50,
					[ "friendmax" ]			= 20,
					[ "select_party" ]		= 1,
					[ "select_multi_party" ]	= 7,
					[ "quest_stage" ]		= 0,
					[ "quest_map" ]			= 0,
					[ "invite_code" ]		= id.ToString( "x" ),
					[ "library_quest_advance_data" ]	= new JsonObject { [ "items" ] = new JsonArray(
						new JsonObject { [ "sheet_id" ] = 1, [ "advance_stage_number" ] = 1, [ "advance_map_number" ] = 1 } ) },
				},
				[ "tutorial_step" ]		= 0,
				[ "last_login" ]		= now,
				[ "units" ]				= new JsonArray(),
				[ "next_unit_id" ]		= 1,
				[ "decks" ]				= new JsonArray(),
				[ "book" ]				= new JsonArray(),
				[ "mails" ]				= new JsonArray(),
				[ "next_mail_id" ]		= 1,
				[ "cc_materials" ]		= new JsonArray( new JsonObject { [ "cc_material" ] = "thread", [ "num" ] = 2 },
											new JsonObject { [ "cc_material" ] = "rainbow_dorry", [ "num" ] = 1 } ),
				[ "stage_clear" ]		= new JsonArray( new JsonObject { [ "map_id" ] = FirstMap, [ "achievement" ] = 0, [ "date_open" ] = now, [ "date_clear" ] = "0001-01-01 00:00:00" } ),
				[ "friends" ]			= new JsonArray(),
				[ "friend_requests" ]	= new JsonArray(),
				[ "friend_requested" ]	= new JsonArray(),
				[ "login" ]				= new JsonObject(),
			};
			JsonArray	party	= new JsonArray( 0L, 0L, 0L, 0L, 0L );
			for ( int i = 0; i < StartUnits.Length; i++ ) {
				party[ i ]	= lng( newUnit( player, StartUnits[ i ] )[ "unit_id" ] );
			}
			for ( int d = 0; d < Decks; d++ ) {
				player[ "decks" ].AsArray().Add( new JsonObject { [ "deck_id" ] = d, [ "unit_id" ] = d == 1 ? party.DeepClone() : new JsonArray( 0L, 0L, 0L, 0L, 0L ) } );
			}
			sendMail( player, "運営", "ようこそ", "プレゼントをお受け取りください。", new JsonObject { [ "item_kind" ] = ItemStone, [ "amount" ] = 5 } );
			c.use( player );
			return new JsonObject {
				[ "session_id" ]	= ( string )player[ "session_id" ],
				[ "player" ]		= player[ "status" ].DeepClone(),
			};
		}

		// A new session for the player; no player of that id fails.
		[Route( "player/login" )]
		static JsonNode login( Call c )
		{
			JsonObject	player	= c.server.players.load( c.playerId );
			if ( player == null ) {
				throw new ApiError( Errors.NoPlayer );
			}
			player[ "session_id" ]	= Guid.NewGuid().ToString( "N" );
			player[ "last_login" ]	= now;
			c.use( player );
			return new JsonObject {
				[ "session_id" ]	= ( string )player[ "session_id" ],
				[ "player" ]		= player[ "status" ].DeepClone(),
			};
		}

		[Route( "player/logout" )]
		static JsonNode logout( Call c )
		{
			c.player[ "session_id" ]	= null;
			return new JsonObject();
		}

		// Everything that the client keeps of the player, the server's clock, the rankings and,
		// on the first call of a day, the login bonus, which is given here.
		[Route( "player/sync" )]
		static JsonNode sync( Call c )
		{
			JsonNode	bonus	= loginBonus( c );
			JsonObject	reply	= playerData( c );
			reply[ "mail" ]				= c.player[ "mails" ].DeepClone();
			reply[ "login_bonus" ]		= bonus;
			reply[ "time" ]				= serverTime;
			reply[ "tutorial_step" ]	= num( c.player, "tutorial_step" );
			reply[ "multi_open_map_id" ]	= MultiOpenMap;
			JsonObject	me	= new JsonObject { [ "player_id" ] = c.playerId, [ "name" ] = ( string )status( c )[ "name" ], [ "rank" ] = num( status( c ), "rank" ), [ "value" ] = 0, [ "ranking" ] = 0 };
			reply[ "ranking" ]	= new JsonObject {
				[ "me" ]		= new JsonObject { [ "damage" ] = 0, [ "cost" ] = 0 },
				[ "damage" ]	= new JsonObject { [ "player" ] = me.DeepClone(), [ "list" ] = new JsonArray() },
				[ "cost" ]		= new JsonObject { [ "player" ] = me, [ "list" ] = new JsonArray() },
			};
			return reply;
		}

		// The status, units, parties, materials, stage clears and book.
		static JsonObject playerData( Call c )
		{
			return new JsonObject {
				[ "player" ]		= status( c ).DeepClone(),
				[ "unit" ]			= units( c ).DeepClone(),
				[ "deck" ]			= decks( c.player ).DeepClone(),
				[ "cc_material" ]	= c.player[ "cc_materials" ].DeepClone(),
				[ "stage_clear" ]	= new JsonObject { [ "list" ] = c.player[ "stage_clear" ].DeepClone() },
				[ "book" ]			= c.player[ "book" ].DeepClone(),
			};
		}

		[Route( "player/status" )]
		static JsonNode playerStatus( Call c )
		{
			return new JsonObject { [ "player" ] = status( c ).DeepClone() };
		}

		[Route( "player/deck" )]
		static JsonNode playerDeck( Call c )
		{
			return new JsonObject { [ "deck" ] = decks( c.player ).DeepClone() };
		}

		[Route( "player/book" )]
		static JsonNode playerBook( Call c )
		{
			return new JsonObject { [ "book" ] = c.player[ "book" ].DeepClone() };
		}

		/// <summary>
		/// Takes the name, the chosen parties and the parties' units as the client has them;
		/// a party may hold only the player's own units, each once.
		/// </summary>
		[Route( "player/update" )]
		static JsonNode update( Call c )
		{
			JsonObject	s	= status( c );
			if ( c[ "name" ] != null ) {
				s[ "name" ]	= c[ "name" ];
			}
			int	party, multi;
			if ( int.TryParse( c[ "select_party" ], out party ) && party >= 0 && party < Decks ) {
				s[ "select_party" ]	= party;
			}
			if ( int.TryParse( c[ "select_multi_party" ], out multi ) && multi >= 0 && multi < Decks ) {
				s[ "select_multi_party" ]	= multi;
			}
			if ( c[ "deck" ] != null ) {
				JsonArray	sent	= JsonNode.Parse( c[ "deck" ] )[ "deck" ].AsArray();
				foreach ( JsonNode deck in sent ) {
					JsonNode	mine	= c.player[ "decks" ].AsArray().FirstOrDefault( d => num( d, "deck_id" ) == num( deck, "deck_id" ) );
					JsonArray	ids		= deck[ "unit_id" ].AsArray();
					if ( mine == null || ids.Count != 5 ) {
						throw new ApiError( Errors.BadRequest );
					}
					foreach ( JsonNode id in ids.Where( i => lng( i ) != 0 ) ) {
						unit( c, lng( id ) );
					}
					if ( ids.Where( i => lng( i ) != 0 ).GroupBy( i => lng( i ) ).Any( g => g.Count() > 1 ) ) {
						throw new ApiError( Errors.BadRequest );
					}
					mine[ "unit_id" ]	= ids.DeepClone();
				}
			}
			return new JsonObject { [ "player" ] = s.DeepClone() };
		}

		// The tutorial's step as the client moved it on.
		[Route( "player/tutorial" )]
		static JsonNode tutorial( Call c )
		{
			int	step;
			if ( !int.TryParse( c[ "step" ], out step ) ) {
				throw new ApiError( Errors.BadRequest );
			}
			c.player[ "tutorial_step" ]	= step;
			return new JsonObject();
		}

		// A code with which this player can be moved to another device; a new code replaces the last.
		// It is of digits, which is all that the client's input takes.
		[Route( "player/migration_create" )]
		static JsonNode migrationCreate( Call c )
		{
			string	code	= random.Next( 10000000, 100000000 ).ToString();
			c.player[ "migration_code" ]	= code;
			return new JsonObject { [ "code" ] = code };
		}

		/// <summary>
		/// Moves the player of migration_player_id to the calling device when code is the one
		/// made for it; the code is used up, and the player gets a new session.
		/// </summary>
		[Route( "player/migration_input" )]
		static JsonNode migrationInput( Call c )
		{
			long	id;
			JsonObject	player	= long.TryParse( c[ "migration_player_id" ], out id ) ? c.server.players.load( id ) : null;
			if ( player == null || player[ "migration_code" ] == null || ( string )player[ "migration_code" ] != c[ "code" ] ) {
				throw new ApiError( Errors.BadRequest );
			}
			player[ "migration_code" ]	= null;
			player[ "device_id" ]		= c[ "device_id" ] ?? "";
			player[ "session_id" ]		= Guid.NewGuid().ToString( "N" );
			c.use( player );
			return new JsonObject { [ "session_id" ] = ( string )player[ "session_id" ] };
		}

		// The consecutive-login table: a day's reward, day 1 to 10 over again.
		static readonly int[,]	LoginTable	= { { ItemCoin, 1000 }, { ItemPoint, 100 }, { ItemCoin, 2000 }, { ItemPoint, 200 }, { ItemStone, 1 },
										{ ItemCoin, 3000 }, { ItemPoint, 300 }, { ItemCoin, 5000 }, { ItemPoint, 500 }, { ItemStone, 3 } };

		// Today's login bonus, given once a day; null when it was given today already.
		static JsonNode loginBonus( Call c )
		{
			JsonObject	login	= c.player[ "login" ].AsObject();
			string		today	= DateTime.Now.ToString( "yyyy-MM-dd" );
			if ( ( string )login[ "date" ] == today ) {
				return null;
			}
			string	yesterday	= DateTime.Now.AddDays( -1 ).ToString( "yyyy-MM-dd" );
			int		run			= ( string )login[ "date" ] == yesterday ? num( login, "continuity_day" ) + 1 : 1;
			login[ "date" ]				= today;
			login[ "continuity_day" ]	= run;
			int		day		= ( run - 1 ) % 10 + 1;
			JsonArray	table	= new JsonArray();
			for ( int i = 0; i < 10; i++ ) {
				table.Add( new JsonObject { [ "day" ] = i + 1, [ "item_kind" ] = LoginTable[ i, 0 ], [ "amount" ] = LoginTable[ i, 1 ] } );
			}
			give( c.player, table[ day - 1 ].AsObject() );
			return new JsonObject {
				[ "continuity" ]	= new JsonObject { [ "name" ] = "連続ログインボーナス", [ "day" ] = day, [ "table" ] = table },
				[ "friend_num" ]	= 0,
				[ "other_num" ]		= 0,
				[ "total_point" ]	= num( status( c ), "gachapoint" ),
			};
		}
	}
}
