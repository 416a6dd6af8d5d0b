/*
 * Declares the enumerations and the single interface used with the Photon networking client,
 * covering regions, connection and join states, and lobby, matchmaking, serialization, ownership
 * and logging options. IPunObservable requires one method, OnPhotonSerializeView, which takes a
 * PhotonStream and a PhotonMessageInfo.
 */
using UnityEngine;

public enum CloudRegionCode {
	eu		= 0 ,
	us		= 1 ,
	asia	= 2 ,
	jp		= 3 ,
	/// <summary>
	/// The values are explicit, so au is 5 and none is 4 even though none is listed last.
	/// </summary>
	au		= 5 ,
	none	= 4 ,
}

[System.Flags]
public enum CloudRegionFlag {
	eu		= 1 << 0 ,
	us		= 1 << 1 ,
	asia	= 1 << 2 ,
	jp		= 1 << 3 ,
	au		= 1 << 4 ,
}

public enum ConnectionState {
	Disconnected			= 0 ,
	Connecting				= 1 ,
	Connected				= 2 ,
	Disconnecting			= 3 ,
	InitializingApplication	= 4 ,
}

public enum CustomAuthenticationType : byte {
	Custom		= 0 ,
	Steam		= 1 ,
	Facebook	= 2 ,
	None		= byte.MaxValue ,
}

public interface IPunObservable {
	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

internal enum JoinType {
	CreateGame				= 0 ,
	JoinGame				= 1 ,
	JoinRandomGame			= 2 ,
	JoinOrCreateOnDemand	= 3 ,
}

public enum LobbyType : byte {
	Default		= 0 ,
	SqlLobby	= 2 ,
}

public enum MatchmakingMode : byte {
	FillRoom		= 0 ,
	SerialMatching	= 1 ,
	RandomMatching	= 2 ,
}

public enum OnSerializeRigidBody {
	OnlyVelocity		= 0 ,
	OnlyAngularVelocity	= 1 ,
	All					= 2 ,
}

public enum OnSerializeTransform {
	OnlyPosition		= 0 ,
	OnlyRotation		= 1 ,
	OnlyScale			= 2 ,
	PositionAndRotation	= 3 ,
	All					= 4 ,
}

public enum OwnershipOption {
	Fixed		= 0 ,
	Takeover	= 1 ,
	Request		= 2 ,
}

public enum PhotonLogLevel {
	ErrorsOnly		= 0 ,
	Informational	= 1 ,
	Full			= 2 ,
}

public enum ServerConnection {
	MasterServer	= 0 ,
	GameServer		= 1 ,
	NameServer		= 2 ,
}

public enum ViewSynchronization {
	Off							= 0 ,
	ReliableDeltaCompressed		= 1 ,
	Unreliable					= 2 ,
	UnreliableOnChange			= 3 ,
}

namespace ExitGames.Client.GUI {
	public enum GizmoType {
		WireSphere	= 0 ,
		Sphere		= 1 ,
		WireCube	= 2 ,
		Cube		= 3 ,
	}
}

namespace ExitGames.Client.Photon {
	[System.Flags]
	public enum PropertyTypeFlag : byte {
		None			= 0 ,
		Game			= 1 ,
		Actor			= 2 ,
		/// <summary>
		/// GameAndActor is 3, with both bits set.
		/// </summary>
		GameAndActor	= Game | Actor ,
	}

	public enum ReceiverGroup : byte {
		Others			= 0 ,
		All				= 1 ,
		MasterClient	= 2 ,
	}
}
