// Stands in for the game's server: each player's state, a JSON file of its own in the state folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;

namespace PotServer
{
	public class Players
	{
		const long	FirstId	= 100001;

		readonly string	folder;

		public Players( string folder )
		{
			this.folder	= folder;
			Directory.CreateDirectory( folder );
		}

		string file( long id )
		{
			return Path.Combine( folder, string.Format( "player_{0}.json", id ) );
		}

		public JsonObject load( long id )
		{
			string	f	= file( id );
			return File.Exists( f ) ? JsonNode.Parse( File.ReadAllText( f ) ).AsObject() : null;
		}

		// Every player's state.
		public IEnumerable<JsonObject> all()
		{
			foreach ( string f in Directory.GetFiles( folder, "player_*.json" ) ) {
				yield return JsonNode.Parse( File.ReadAllText( f ) ).AsObject();
			}
		}

		public void save( JsonObject player )
		{
			File.WriteAllText( file( ( long )player[ "player_id" ] ), player.ToJsonString() );
		}

		// The next free id.
		public long newId()
		{
			long	id	= FirstId;
			while ( File.Exists( file( id ) ) ) {
				id++;
			}
			return id;
		}
	}
}
