// Stands in for the game's server: the access domain, the contents version, the clock and the news.
using System;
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

		// The server's clock in seconds since 1970-01-01 09:00, the epoch that ui_root reads it
		// from, so that the client's clock shows the server's wall time.
		static long serverTime
		{
			get { return ( long )( DateTime.Now - new DateTime( 1970, 1, 1, 9, 0, 0 ) ).TotalSeconds; }
		}

		[Route( "system/time" )]
		static JsonNode time( Call c )
		{
			return new JsonObject { [ "time" ] = serverTime };
		}

		[Route( "system/infomation" )]
		static JsonNode infomation( Call c )
		{
			return new JsonObject { [ "text" ] = "現在お知らせはありません。" };
		}
	}
}
