// Stands in for the game's server: it also keeps the "cloud" of the Photon stand-in
// (stubs/Sdk/Photon.cs) for every player started against it, in memory: the players signed in, each
// with its game version, its properties and the RPCs not yet fetched, and the rooms, each with its
// properties and its players, the first the master. Property values are kept as the Photon
// stand-in sends them. ApiPhoton.cs answers its calls.
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace PotServer
{
	public class Cloud
	{
		public readonly Dictionary<string, CloudPlayer>	players	= new Dictionary<string, CloudPlayer>();
		public readonly List<CloudRoom>	rooms	= new List<CloudRoom>();

		public CloudRoom roomOf( string player )
		{
			return rooms.Find( r => r.players.Contains( player ) );
		}

		// The room as the Photon stand-in reads it.
		public JsonObject json( CloudRoom r )
		{
			JsonArray	members	= new JsonArray();
			foreach ( string id in r.players ) {
				members.Add( new JsonObject { [ "id" ] = id, [ "properties" ] = players[ id ].properties.DeepClone() } );
			}
			return new JsonObject { [ "name" ] = r.name, [ "open" ] = r.open, [ "properties" ] = r.properties.DeepClone(), [ "players" ] = members };
		}
	}

	public class CloudPlayer
	{
		public string	version;
		public readonly JsonObject	properties	= new JsonObject();
		public readonly List<string>	rpcs	= new List<string>();
	}

	public class CloudRoom
	{
		public string	name;
		public string	version;
		public int		max;
		public bool		open	= true;
		public JsonObject	properties;
		public readonly List<string>	players	= new List<string>();
	}
}
