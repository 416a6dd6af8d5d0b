// Stands in for the game's server: the access domain and the contents version.
using System.Text.Json.Nodes;

namespace PotServer
{
	public static partial class Api
	{
		// Where the web pages are, and whether the store is reviewing this version (never here).
		[Route( "system/domain" )]
		static JsonNode domain( Call c )
		{
			return new JsonObject {
				[ "web_url" ]	= c.server.ApiUrl.Replace( "/pot/api", "/pot/web" ),
				[ "review" ]	= 0,
			};
		}

		[Route( "system/contents" )]
		static JsonNode contents( Call c )
		{
			Contents	contents	= c.server.contents;
			return new JsonObject {
				[ "name" ]		= contents.name,
				[ "version" ]	= contents.version,
				[ "length" ]	= contents.zip( contents.name ).Length,
			};
		}
	}
}
