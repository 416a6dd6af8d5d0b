// Stands in for the game's server: friend requests. A request is kept on both sides, under
// friend_requests of the asking player and friend_requested of the asked one, until it is answered;
// the lists are bounded by the players' friend limits.
using System.Linq;
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		// Asks friend_id to be a friend; refused when either friend list is full.
		[Route( "friend/request" )]
		static JsonNode friendRequest( Call c )
		{
			long	id;
			JsonObject	other	= long.TryParse( c[ "friend_id" ], out id ) && id != c.playerId ? c.server.players.load( id ) : null;
			if ( other == null ) {
				throw new ApiError( Errors.BadRequest );
			}
			JsonArray	mine	= c.player[ "friends" ].AsArray();
			JsonArray	asked	= other[ "friend_requested" ].AsArray();
			if ( mine.Any( f => lng( f ) == id ) || asked.Any( f => lng( f ) == c.playerId ) ) {
				return new JsonObject();
			}
			if ( mine.Count >= num( status( c ), "friendmax" ) || other[ "friends" ].AsArray().Count + asked.Count >= num( other[ "status" ], "friendmax" ) ) {
				throw new ApiError( Errors.Full );
			}
			asked.Add( c.playerId );
			c.player[ "friend_requests" ].AsArray().Add( id );
			c.server.players.save( other );
			return new JsonObject();
		}
	}
}
