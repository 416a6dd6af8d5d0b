// Stands in for the Photon realtime multiplayer service (outside code): its "cloud" runs in this
// process. Connecting signs the local player in under the game version given; rooms that the
// local players open are described by RoomInfo. The stream and message info of the serialize
// callback are handed to nothing here, as no view is observed.
using System.Collections;
using UnityEngine;

public static class PhotonService
{
	static string	gameVersion;
	static string	userId;
	static Hashtable	authValues;

	public static void ConnectUsingSettings( string version, string user, Hashtable authData )
	{
		gameVersion	= version;
		userId		= user;
		authValues	= authData;
		Debug.Log( string.Format( "PhotonService: {0} connected to the local cloud, version {1}", userId, gameVersion ) );
	}
}

// A room as the room list shows it: the properties that its creator set.
public class RoomInfo
{
	readonly Hashtable	properties	= new Hashtable();

	public Hashtable customProperties
	{
		get { return properties; }
	}
}

public class PhotonStream
{
}

public class PhotonMessageInfo
{
}
