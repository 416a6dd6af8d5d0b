using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using pot;

/// <summary>
/// The room of a multiplayer game (scene "ui_multi_party_select"), through the Photon rooms that
/// ui_multi_top signed in to. Each player goes in with the multiplayer party, which its
/// "PlayerInfo" property carries. The host (after ui_multi_quest_select) opens a room whose
/// properties are the room record that MultiRoomListData reads: the host's settings and map,
/// the host as "owner" and the guests' player ids in join_id1 to join_id3. A guest (straight from
/// ui_multi_top) first sees the open rooms, one roomListPlate each, and joins one whose lowest rank
/// it has reached. The member plates show the host and the three guest slots. The host's start
/// closes the room and tells every player in it to start (the RPC gameStart): each sends the
/// room's game and goes on to the battle. Back leaves the room.
/// </summary>
public class ui_multi_party_select : ui_template
{
	const int MEMBERS = 4;

	[SerializeField]
	private memberPlate[] members;

	[SerializeField]
	private GameObject roomPlatePrefab;

	[SerializeField]
	private ScrollPane scroll;

	[SerializeField]
	private TextButton startButton;

	private List<roomListPlate> plates = new List<roomListPlate>();
	private string shown;

	protected override bool onInit()
	{
		PhotonService.player.customProperties["PlayerInfo"] = UsrData.GameMultiPlayerInfo[0].toJson();
		startButton.onTapedEvent = start_onTaped;
		if (RuntimeData._multi_kind == RuntimeData.MultiKind.host)
		{
			MultiRoomListData room = UsrData.MultiRoom;
			Hashtable properties = new Hashtable {
				{ "room_id", room.OwnerPlayerID }, { "owner_id", room.OwnerPlayerID }, { "game_id", 0 }, { "status", 0 },
				{ "rank", room.Rank }, { "friend", room.IsFriend ? 1 : 0 }, { "pin", room.IsPassword ? 1 : 0 },
				{ "r_map_id", room.ReferenceMapID }, { "join_id1", 0 }, { "join_id2", 0 }, { "join_id3", 0 },
				{ "owner", Json.Deserialize(UsrData.GameMultiPlayerInfo[0].toJson()) },
			};
			PhotonService.CreateRoom(room.OwnerPlayerID.ToString(), properties, MEMBERS, this);
		}
		else
		{
			foreach (RoomInfo info in PhotonService.GetRoomList())
			{
				roomListPlate plate = (Instantiate(roomPlatePrefab) as GameObject).GetComponent<roomListPlate>();
				plate.name = info.name;
				plate.transform.parent = scroll.client;
				plate.transform.localPosition = new Vector3(0, -10 * plates.Count, 0);
				plate.InitRoom(record(info));
				plate.RoomInfo = info;
				plate.OkButton.Data = plate;
				plate.OkButton.onTapedEvent = join_onTaped;
				plates.Add(plate);
			}
			scroll.updateBounds();
		}
		showMembers();
		return base.onInit();
	}

	protected override bool onUpdate()
	{
		showMembers();
		return base.onUpdate();
	}

	public override void onBackTaped()
	{
		leave();
		base.onBackTaped();
	}

	// The room's properties as the room record.
	static MultiRoomListData record(RoomInfo info)
	{
		Dictionary<string, object> data = new Dictionary<string, object>();
		foreach (DictionaryEntry e in info.customProperties)
		{
			data[(string)e.Key] = e.Value;
		}
		return new MultiRoomListData(data);
	}

	// The plates of the room's players, shown again when its players or guest slots change (a guest
	// that joins fills its slot after it is in); the room list shows only while the player is in no
	// room, and the start only to the host.
	void showMembers()
	{
		RoomInfo room = PhotonService.room;
		string now = room == null ? "" : string.Join(",", new List<PhotonPlayer>(room.playerList).ConvertAll(p => p.userId).ToArray())
			+ "/" + room.customProperties["join_id1"] + "," + room.customProperties["join_id2"] + "," + room.customProperties["join_id3"];
		if (now == shown)
		{
			return;
		}
		shown = now;
		scroll.gameObject.SetActive(room == null);
		startButton.gameObject.SetActive(room != null && room.playerList[0] == PhotonService.player);
		for (int i = 0; i < MEMBERS; i++)
		{
			members[i].gameObject.SetActive(room != null);
			if (room == null)
			{
				continue;
			}
			PhotonPlayer p = i == 0 ? null : System.Array.Find(room.playerList, a => a.userId == room.customProperties["join_id" + i].ToString());
			if (i == 0)
			{
				members[i].InitRoom(record(room));
			}
			else if (p != null)
			{
				members[i].InitJoin(new UsrMultiPlayerInfo(Json.Deserialize((string)p.customProperties["PlayerInfo"]) as Dictionary<string, object>));
			}
			else
			{
				members[i].InitBlank();
			}
		}
	}

	// A guest joins the room of the plate when its rank is high enough and the room has a free
	// guest slot, which then holds the guest's player id.
	void join_onTaped(Control sender, int id, int status)
	{
		roomListPlate plate = (roomListPlate)sender.Data;
		if (UsrData.Status.Rank < plate.RoomListData.Rank || !PhotonService.JoinRoom(plate.RoomInfo.name, this))
		{
			return;
		}
		for (int i = 1; i < MEMBERS; i++)
		{
			if (plate.RoomInfo.customProperties["join_id" + i].ToString() == "0")
			{
				plate.RoomInfo.customProperties["join_id" + i] = UsrData.Status.PlayerID;
				UsrData.selectMultiRoom(record(plate.RoomInfo));
				return;
			}
		}
		PhotonService.LeaveRoom();
	}

	void leave()
	{
		RoomInfo room = PhotonService.room;
		if (room == null)
		{
			return;
		}
		for (int i = 1; i < MEMBERS; i++)
		{
			if (room.customProperties["join_id" + i].ToString() == UsrData.Status.PlayerID.ToString())
			{
				room.customProperties["join_id" + i] = 0;
			}
		}
		PhotonService.LeaveRoom();
	}

	void start_onTaped(Control sender, int id, int status)
	{
		PhotonService.room.open = false;
		PhotonService.RPC("gameStart");
	}

	/// <summary>
	/// Every player of the room starts: the other players join the game's players after this one,
	/// the room's game goes to the server and the battle is asked for.
	/// </summary>
	void gameStart()
	{
		foreach (PhotonPlayer p in PhotonService.room.playerList)
		{
			if (p != PhotonService.player)
			{
				UsrData.GameMultiPlayerInfo.Add(new UsrMultiPlayerInfo(Json.Deserialize((string)p.customProperties["PlayerInfo"]) as Dictionary<string, object>));
			}
		}
		UsrData.gameRequestSend();
		fadeToEnd("main");
	}
}
