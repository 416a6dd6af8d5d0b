// Stands in for the game's server: the player's id as Lobi (recording and chat) is given it, made
// unreadable so that Lobi never learns the real id.
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		[Route( "lobi/encrypt" )]
		static JsonNode lobiEncrypt( Call c )
		{
			using ( SHA256 sha = SHA256.Create() ) {
				string	cipher	= Convert.ToHexString( sha.ComputeHash( Encoding.UTF8.GetBytes( "lobi:" + lng( c.player[ "player_id" ] ) ) ) ).ToLowerInvariant();
				return new JsonObject { [ "cipher" ] = cipher };
			}
		}
	}
}
