// Stands in for the game's server: making a player, and signing in and out.
using System;
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		// A new player at rank 1, with a full stamina and the starting coins and stones.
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
					[ "select_party" ]		= 0,
					[ "select_multi_party" ]	= 0,
					[ "quest_stage" ]		= 0,
					[ "quest_map" ]			= 0,
					[ "invite_code" ]		= id.ToString( "x" ),
				},
			};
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
	}
}
