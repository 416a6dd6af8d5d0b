// Stands in for the Photon realtime multiplayer service (outside code): its "cloud" is kept by the
// game-server stand-in at POT_SERVER (stubs/server, ApiPhoton.cs), so every player started against
// that server meets the others. Connecting signs a player in under the game version given (again
// under the same user id, the same player, out of the room it was in); the players of one version
// see each other's open rooms. A room keeps its creator's properties and its players, the first the
// master, up to its size; a property or a room's openness that is set goes to the cloud at once,
// keeping its type. While the player is in a room, a hidden object asks the cloud each frame for the
// room as it is now and for the RPCs sent to it since; an RPC calls the public or private method of
// that name on the object that the player entered the room with. The stream and message info of
// the serialize callback are handed to nothing here, as no view is observed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using MiniJSON;
using UnityEngine;

public static class PhotonService
{
	// The players and rooms met so far, one object each.
	static readonly Dictionary<string, PhotonPlayer>	players	= new Dictionary<string, PhotonPlayer>();
	static readonly Dictionary<string, RoomInfo>	rooms	= new Dictionary<string, RoomInfo>();
	static readonly HttpClient	http	= new HttpClient();
	static PhotonPlayer	current;
	static string	cloud;
	static PhotonHandler	handler;

	public static void ConnectUsingSettings( string version, string user, Hashtable authData )
	{
		cloud	= Environment.GetEnvironmentVariable( "POT_SERVER" ) ?? "http://127.0.0.1:8765/pot/api";
		current	= playerOf( user );
		// A new connection is in no room.
		LeaveRoom();
		call( "connect", "version", version );
		if ( handler == null ) {
			GameObject	go	= new GameObject( "PhotonMono" );
			UnityEngine.Object.DontDestroyOnLoad( go );
			handler	= go.AddComponent<PhotonHandler>();
		}
		Debug.Log( string.Format( "PhotonService: {0} connected to the cloud at {1}, version {2}", user, cloud, version ) );
	}

	// The signed-in player; null before ConnectUsingSettings.
	public static PhotonPlayer player
	{
		get { return current; }
	}

	// The room that the player is in, or null.
	public static RoomInfo room
	{
		get { return current != null ? current.room : null; }
	}

	// The rooms of the player's version that are open and not full.
	public static RoomInfo[] GetRoomList()
	{
		return ( ( List<object> )call( "rooms" )[ "rooms" ] ).ConvertAll( roomOf ).ToArray();
	}

	// Opens a room with the properties and enters it as its master; false when the name is taken.
	public static bool CreateRoom( string name, Hashtable properties, int maxPlayers, MonoBehaviour receiver )
	{
		Dictionary<string, string>	encoded	= new Dictionary<string, string>();
		foreach ( DictionaryEntry e in properties ) {
			encoded[ ( string )e.Key ]	= encode( e.Value );
		}
		return enter( call( "create", "name", name, "max", maxPlayers.ToString(), "properties", JsonSerializer.Serialize( encoded ) ), receiver );
	}

	// Enters the room of that name; false when it is gone, closed or full.
	public static bool JoinRoom( string name, MonoBehaviour receiver )
	{
		return enter( call( "join", "name", name ), receiver );
	}

	static bool enter( Dictionary<string, object> entered, MonoBehaviour receiver )
	{
		if ( entered == null ) {
			return false;
		}
		current.room		= roomOf( entered );
		current.receiver	= receiver;
		return true;
	}

	// Leaves the room; the next player becomes its master, and the last one closes it.
	public static void LeaveRoom()
	{
		RoomInfo	r	= room;
		if ( r == null ) {
			return;
		}
		call( "leave" );
		r.players.Remove( current );
		current.room		= null;
		current.receiver	= null;
	}

	// Sends the call to every player in the room (this one too): each calls the method on its
	// receiver when it next asks the cloud.
	public static void RPC( string method )
	{
		call( "rpc", "method", method );
	}

	// The room and the RPCs sent to it since the last frame.
	class PhotonHandler : MonoBehaviour
	{
		void Update()
		{
			if ( room == null ) {
				return;
			}
			Dictionary<string, object>	news	= call( "poll" );
			roomOf( news[ "room" ] );
			foreach ( object method in ( List<object> )news[ "rpcs" ] ) {
				if ( current.receiver != null ) {
					current.receiver.GetType().GetMethod( ( string )method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic ).Invoke( current.receiver, null );
				}
			}
		}
	}

	// A call to the cloud as the signed-in player: its data, or null when the cloud refuses it. It
	// goes as a call to the game's server does, with the timestamp and its hash.
	internal static Dictionary<string, object> call( string action, params string[] fields )
	{
		string	timestamp	= DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
		Dictionary<string, string>	form	= new Dictionary<string, string> {
			{ "hash", Convert.ToHexString( SHA1.HashData( Encoding.UTF8.GetBytes( timestamp ) ) ).ToLowerInvariant() },
			{ "timestamp", timestamp }, { "user", current.userId },
		};
		for ( int i = 0; i < fields.Length; i += 2 ) {
			form[ fields[ i ] ]	= fields[ i + 1 ];
		}
		string	body	= http.PostAsync( cloud + "/photon/" + action, new FormUrlEncodedContent( form ) ).Result.Content.ReadAsStringAsync().Result;
		Dictionary<string, object>	reply	= ( Dictionary<string, object> )Json.Deserialize( body );
		return ( long )( ( Dictionary<string, object> )reply[ "header" ] )[ "status" ] == 1 ? ( Dictionary<string, object> )reply[ "data" ] : null;
	}

	static PhotonPlayer playerOf( string id )
	{
		PhotonPlayer	p;
		if ( !players.TryGetValue( id, out p ) ) {
			p	= new PhotonPlayer( id );
			players.Add( id, p );
		}
		return p;
	}

	// The room as the cloud tells it, in the object kept for its name.
	static RoomInfo roomOf( object told )
	{
		Dictionary<string, object>	d	= ( Dictionary<string, object> )told;
		string	name	= ( string )d[ "name" ];
		RoomInfo	r;
		if ( !rooms.TryGetValue( name, out r ) ) {
			r	= new RoomInfo( name );
			rooms.Add( name, r );
		}
		r.isOpen	= ( bool )d[ "open" ];
		r.properties.load( d[ "properties" ] );
		r.players.Clear();
		foreach ( Dictionary<string, object> p in ( List<object> )d[ "players" ] ) {
			PhotonPlayer	member	= playerOf( ( string )p[ "id" ] );
			member.properties.load( p[ "properties" ] );
			r.players.Add( member );
		}
		return r;
	}

	// A value as the cloud keeps it: JSON, marked so that an int comes back an int (JSON gives whole
	// numbers back as long).
	internal static string encode( object value )
	{
		return ( value is int ? "i" : "j" ) + JsonSerializer.Serialize( value );
	}

	internal static object decode( string kept )
	{
		object	value	= Json.Deserialize( kept.Substring( 1 ) );
		return kept[ 0 ] == 'i' ? Convert.ToInt32( value ) : value;
	}
}

// Custom properties of a room or a player: what is set goes to the cloud too.
class CloudProperties : Hashtable
{
	readonly string	owner;
	readonly string	name;

	internal CloudProperties( string owner, string name )
	{
		this.owner	= owner;
		this.name	= name;
	}

	public override object this[ object key ]
	{
		get { return base[ key ]; }
		set {
			base[ key ]	= value;
			PhotonService.call( "set", owner, name, "key", ( string )key, "value", PhotonService.encode( value ) );
		}
	}

	// The properties as the cloud tells them.
	internal void load( object told )
	{
		Clear();
		foreach ( KeyValuePair<string, object> p in ( Dictionary<string, object> )told ) {
			base[ p.Key ]	= PhotonService.decode( ( string )p.Value );
		}
	}
}

// A player of the cloud: the user id it signed in with, its properties, and the room it is in.
public class PhotonPlayer
{
	public readonly string	userId;
	internal readonly CloudProperties	properties;
	internal RoomInfo	room;
	internal MonoBehaviour	receiver;

	internal PhotonPlayer( string user )
	{
		userId		= user;
		properties	= new CloudProperties( "player", user );
	}

	public Hashtable customProperties
	{
		get { return properties; }
	}
}

// A room as the room list shows it: the properties that its creator set, and its players, the
// master first.
public class RoomInfo
{
	public readonly string	name;
	internal bool	isOpen;
	internal readonly List<PhotonPlayer>	players	= new List<PhotonPlayer>();
	internal readonly CloudProperties	properties;

	internal RoomInfo( string name )
	{
		this.name	= name;
		properties	= new CloudProperties( "room", name );
	}

	public bool open
	{
		get { return isOpen; }
		set {
			isOpen	= value;
			PhotonService.call( "open", "name", name, "open", value ? "1" : "0" );
		}
	}

	public Hashtable customProperties
	{
		get { return properties; }
	}

	public int playerCount
	{
		get { return players.Count; }
	}

	public PhotonPlayer[] playerList
	{
		get { return players.ToArray(); }
	}
}

public class PhotonStream
{
}

public class PhotonMessageInfo
{
}
