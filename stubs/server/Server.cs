// Stands in for the game's server: an HttpListener on 127.0.0.1. A call is a POST form to
// /pot/api/{group}/{action} with hash, timestamp, player_id, session_id and the call's own fields;
// the answer is {"header":{"status":1,"status_param":0,"error_code":0},"data":{...}}, status 1
// meaning success. The contents zip is fetched with GET /pot/api/contents/{name}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

namespace PotServer
{
	public sealed class Server : IDisposable
	{
		readonly HttpListener	listener	= new HttpListener();
		readonly Thread			thread;
		readonly object			gate		= new object();

		public readonly Contents	contents;
		public readonly Players		players;
		public readonly Cloud		cloud		= new Cloud();
		public readonly string		ApiUrl;

		public Server( int port, string dataFolder, string stateFolder )
		{
			contents	= new Contents( dataFolder );
			players		= new Players( stateFolder );
			ApiUrl		= string.Format( "http://127.0.0.1:{0}/pot/api", port );
			listener.Prefixes.Add( string.Format( "http://127.0.0.1:{0}/pot/", port ) );
			listener.Start();
			thread	= new Thread( serve ) { IsBackground = true };
			thread.Start();
		}

		public void Dispose()
		{
			listener.Close();
		}

		void serve()
		{
			while ( listener.IsListening ) {
				HttpListenerContext	ctx;
				try {
					ctx	= listener.GetContext();
				} catch ( Exception ) {
					return;
				}
				try {
					lock ( gate ) {
						answer( ctx );
					}
				} catch ( Exception e ) {
					Console.Error.WriteLine( "server: " + e );
					ctx.Response.StatusCode	= 500;
				}
				ctx.Response.Close();
			}
		}

		void answer( HttpListenerContext ctx )
		{
			string	path	= ctx.Request.Url.AbsolutePath;
			const string	api	= "/pot/api/";
			if ( !path.StartsWith( api ) ) {
				ctx.Response.StatusCode	= 404;
				return;
			}
			string	route	= path.Substring( api.Length );
			if ( ctx.Request.HttpMethod == "GET" && route.StartsWith( "contents/" ) ) {
				byte[]	zip	= contents.zip( route.Substring( 9 ) );
				if ( zip == null ) {
					ctx.Response.StatusCode	= 404;
					return;
				}
				ctx.Response.ContentType	= "application/zip";
				ctx.Response.OutputStream.Write( zip, 0, zip.Length );
				return;
			}
			Dictionary<string, string>	fields	= form( ctx.Request );
			JsonObject	reply	= call( route, fields );
			byte[]	body	= Encoding.UTF8.GetBytes( reply.ToJsonString() );
			ctx.Response.ContentType	= "application/json; charset=utf-8";
			ctx.Response.OutputStream.Write( body, 0, body.Length );
		}

		static Dictionary<string, string> form( HttpListenerRequest req )
		{
			Dictionary<string, string>	fields	= new Dictionary<string, string>();
			string	body	= new StreamReader( req.InputStream, Encoding.UTF8 ).ReadToEnd();
			foreach ( string pair in body.Split( new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries ) ) {
				int	eq	= pair.IndexOf( '=' );
				string	key		= Uri.UnescapeDataString( eq < 0 ? pair : pair.Substring( 0, eq ) );
				fields[ key ]	= eq < 0 ? "" : Uri.UnescapeDataString( pair.Substring( eq + 1 ).Replace( '+', ' ' ) );
			}
			return fields;
		}

		// The hash is the hex SHA-1 of the timestamp, as ApiService.generateHash makes it.
		public static string hash( string timestamp )
		{
			using ( SHA1 sha = SHA1.Create() ) {
				return Convert.ToHexString( sha.ComputeHash( Encoding.UTF8.GetBytes( timestamp ) ) ).ToLowerInvariant();
			}
		}

		JsonObject call( string route, Dictionary<string, string> fields )
		{
			string	h, ts;
			if ( !fields.TryGetValue( "hash", out h ) || !fields.TryGetValue( "timestamp", out ts ) || h != hash( ts ) ) {
				return envelope( 0, Errors.BadHash, null );
			}
			Api.Handler	handler;
			if ( !Api.handlers.TryGetValue( route, out handler ) ) {
				return envelope( 0, Errors.NoSuchCall, null );
			}
			Call	c	= new Call( this, fields );
			try {
				JsonNode	data	= handler( c );
				c.save();
				return envelope( 1, 0, data );
			} catch ( ApiError e ) {
				return envelope( 0, e.code, null );
			}
		}

		static JsonObject envelope( int status, int errorCode, JsonNode data )
		{
			return new JsonObject {
				[ "header" ]	= new JsonObject { [ "status" ] = status, [ "status_param" ] = 0, [ "error_code" ] = errorCode },
				[ "data" ]		= data ?? new JsonObject(),
			};
		}
	}

	// A call that can't be done: status 0 with the error code.
	public class ApiError : Exception
	{
		public readonly int	code;

		public ApiError( int code ) : base( "error " + code )
		{
			this.code	= code;
		}
	}

	public static class Errors
	{
		public const int	BadHash		= 1;
		public const int	NoSuchCall	= 2;
		public const int	NoPlayer	= 3;
		public const int	BadSession	= 4;
		// The call's fields name what the player doesn't have.
		public const int	BadRequest	= 5;
		// The player can't pay for it (stamina, coins, stones, points).
		public const int	Shortage	= 6;
		// A limit is reached (the box or the friend list is full).
		public const int	Full		= 7;
		// Billing stays unpaid: no receipt is taken.
		public const int	Unpaid		= 8;
	}

	// One call: its fields, and the calling player's state, saved when the call succeeds.
	public class Call
	{
		public readonly Server	server;
		public readonly Dictionary<string, string>	fields;
		JsonObject	m_player;

		public Call( Server server, Dictionary<string, string> fields )
		{
			this.server	= server;
			this.fields	= fields;
		}

		public string this[ string key ]
		{
			get {
				string	v;
				return fields.TryGetValue( key, out v ) ? v : null;
			}
		}

		public long playerId
		{
			get {
				long	id;
				return long.TryParse( this[ "player_id" ], out id ) ? id : 0;
			}
		}

		// The calling player's state; a call from no known player or from another session fails.
		public JsonObject player
		{
			get {
				if ( m_player == null ) {
					m_player	= server.players.load( playerId );
					if ( m_player == null ) {
						throw new ApiError( Errors.NoPlayer );
					}
					if ( ( string )m_player[ "session_id" ] != this[ "session_id" ] ) {
						throw new ApiError( Errors.BadSession );
					}
				}
				return m_player;
			}
		}

		public void use( JsonObject player )
		{
			m_player	= player;
		}

		internal void save()
		{
			if ( m_player != null ) {
				server.players.save( m_player );
			}
		}
	}
}
