// Stands in for the game's server: the calls of the Photon stand-in (stubs/Sdk/Photon.cs) to its
// cloud (Cloud.cs), each made as the player signed in under the user id "user". Connecting again
// leaves the room that the player was in; the last player to leave a room closes it. An RPC waits
// for each player of the room until that player polls.
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		[Route( "photon/connect" )]
		static JsonNode photonConnect( Call c )
		{
			photonLeave( c );
			c.server.cloud.players[ c[ "user" ] ]	= new CloudPlayer { version = c[ "version" ] };
			return new JsonObject();
		}

		// The open rooms of the player's version that are not full.
		[Route( "photon/rooms" )]
		static JsonNode photonRooms( Call c )
		{
			Cloud	cloud	= c.server.cloud;
			JsonArray	list	= new JsonArray();
			foreach ( CloudRoom r in cloud.rooms ) {
				if ( r.version == cloud.players[ c[ "user" ] ].version && r.open && r.players.Count < r.max ) {
					list.Add( cloud.json( r ) );
				}
			}
			return new JsonObject { [ "rooms" ] = list };
		}

		// Refused when the name is taken.
		[Route( "photon/create" )]
		static JsonNode photonCreate( Call c )
		{
			Cloud	cloud	= c.server.cloud;
			if ( cloud.rooms.Exists( r => r.name == c[ "name" ] ) ) {
				throw new ApiError( Errors.BadRequest );
			}
			photonLeave( c );
			CloudRoom	made	= new CloudRoom { name = c[ "name" ], version = cloud.players[ c[ "user" ] ].version, max = int.Parse( c[ "max" ] ), properties = JsonNode.Parse( c[ "properties" ] ).AsObject() };
			made.players.Add( c[ "user" ] );
			cloud.rooms.Add( made );
			return cloud.json( made );
		}

		// Refused when the room is gone, closed or full.
		[Route( "photon/join" )]
		static JsonNode photonJoin( Call c )
		{
			Cloud	cloud	= c.server.cloud;
			CloudRoom	found	= cloud.rooms.Find( r => r.name == c[ "name" ] );
			if ( found == null || !found.open || found.players.Count >= found.max ) {
				throw new ApiError( Errors.Full );
			}
			photonLeave( c );
			found.players.Add( c[ "user" ] );
			return cloud.json( found );
		}

		[Route( "photon/leave" )]
		static JsonNode photonLeave( Call c )
		{
			CloudRoom	r	= c.server.cloud.roomOf( c[ "user" ] );
			if ( r != null ) {
				r.players.Remove( c[ "user" ] );
				if ( r.players.Count == 0 ) {
					c.server.cloud.rooms.Remove( r );
				}
			}
			return new JsonObject();
		}

		// A property of the room or of the player named.
		[Route( "photon/set" )]
		static JsonNode photonSet( Call c )
		{
			Cloud	cloud	= c.server.cloud;
			JsonObject	properties	= c[ "room" ] != null ? cloud.rooms.Find( r => r.name == c[ "room" ] ).properties : cloud.players[ c[ "player" ] ].properties;
			properties[ c[ "key" ] ]	= c[ "value" ];
			return new JsonObject();
		}

		[Route( "photon/open" )]
		static JsonNode photonOpen( Call c )
		{
			c.server.cloud.rooms.Find( r => r.name == c[ "name" ] ).open	= c[ "open" ] == "1";
			return new JsonObject();
		}

		// To every player of the player's room.
		[Route( "photon/rpc" )]
		static JsonNode photonRpc( Call c )
		{
			Cloud	cloud	= c.server.cloud;
			foreach ( string id in cloud.roomOf( c[ "user" ] ).players ) {
				cloud.players[ id ].rpcs.Add( c[ "method" ] );
			}
			return new JsonObject();
		}

		// The player's room as it is now, and the RPCs sent to the player since it last asked.
		[Route( "photon/poll" )]
		static JsonNode photonPoll( Call c )
		{
			Cloud	cloud	= c.server.cloud;
			CloudPlayer	p	= cloud.players[ c[ "user" ] ];
			JsonArray	rpcs	= new JsonArray();
			foreach ( string method in p.rpcs ) {
				rpcs.Add( method );
			}
			p.rpcs.Clear();
			return new JsonObject { [ "room" ] = cloud.json( cloud.roomOf( c[ "user" ] ) ), [ "rpcs" ] = rpcs };
		}
	}
}
