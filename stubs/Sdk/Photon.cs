// Stands in for the Photon realtime multiplayer service (outside code): its "cloud" runs in this
// process. Connecting signs a local player in under the game version given (again under the same
// user id, the same player, out of the room it was in); the players of one version see each
// other's open rooms. A room keeps its creator's properties and its players, the first the
// master, up to its size; an RPC reaches every player in the room that is here, through the object
// that each entered the room with (the public or private method of that name on its scripts). The
// stream and message info of the serialize callback are handed to nothing here, as no view is
// observed.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class PhotonService
{
	static readonly Dictionary<string, PhotonPlayer>	players	= new Dictionary<string, PhotonPlayer>();
	static readonly List<RoomInfo>	rooms	= new List<RoomInfo>();
	static PhotonPlayer	current;

	public static void ConnectUsingSettings( string version, string user, Hashtable authData )
	{
		if ( !players.TryGetValue( user, out current ) ) {
			current	= new PhotonPlayer( user );
			players.Add( user, current );
		}
		current.gameVersion	= version;
		current.authValues	= authData;
		// A new connection is in no room.
		LeaveRoom();
		Debug.Log( string.Format( "PhotonService: {0} connected to the local cloud, version {1}", user, version ) );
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
		return rooms.FindAll( r => r.gameVersion == current.gameVersion && r.open && r.playerCount < r.maxPlayers ).ToArray();
	}

	// Opens a room with the properties and enters it as its master; false when the name is taken.
	public static bool CreateRoom( string name, Hashtable properties, int maxPlayers, MonoBehaviour receiver )
	{
		if ( rooms.Exists( r => r.name == name ) ) {
			return false;
		}
		LeaveRoom();
		RoomInfo	created	= new RoomInfo( name, current.gameVersion, maxPlayers );
		foreach ( DictionaryEntry e in properties ) {
			created.customProperties[ e.Key ]	= e.Value;
		}
		rooms.Add( created );
		enter( created, receiver );
		return true;
	}

	// Enters the room of that name; false when it is gone, closed or full.
	public static bool JoinRoom( string name, MonoBehaviour receiver )
	{
		RoomInfo	found	= rooms.Find( r => r.name == name );
		if ( found == null || !found.open || found.playerCount >= found.maxPlayers ) {
			return false;
		}
		LeaveRoom();
		enter( found, receiver );
		return true;
	}

	static void enter( RoomInfo r, MonoBehaviour receiver )
	{
		current.room		= r;
		current.receiver	= receiver;
		r.players.Add( current );
	}

	// Leaves the room; the next player becomes its master, and the last one closes it.
	public static void LeaveRoom()
	{
		RoomInfo	r	= room;
		if ( r == null ) {
			return;
		}
		r.players.Remove( current );
		current.room		= null;
		current.receiver	= null;
		if ( r.playerCount == 0 ) {
			rooms.Remove( r );
		}
	}

	// Calls the method with the arguments on the receiver of every player in the room.
	public static void RPC( string method, params object[] args )
	{
		foreach ( PhotonPlayer p in new List<PhotonPlayer>( room.players ) ) {
			if ( p.receiver == null ) {
				continue;
			}
			MethodInfo	m	= p.receiver.GetType().GetMethod( method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			m.Invoke( p.receiver, args );
		}
	}
}

// A player of the local cloud: the user id it signed in with, its properties, and the room it is in.
public class PhotonPlayer
{
	public readonly string	userId;
	readonly Hashtable	properties	= new Hashtable();
	internal string	gameVersion;
	internal Hashtable	authValues;
	internal RoomInfo	room;
	internal MonoBehaviour	receiver;

	internal PhotonPlayer( string user )
	{
		userId	= user;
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
	internal readonly int	maxPlayers;
	public bool	open	= true;
	internal readonly string	gameVersion;
	internal readonly List<PhotonPlayer>	players	= new List<PhotonPlayer>();
	readonly Hashtable	properties	= new Hashtable();

	internal RoomInfo( string name, string version, int maxPlayers )
	{
		this.name		= name;
		this.maxPlayers	= maxPlayers;
		gameVersion		= version;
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
