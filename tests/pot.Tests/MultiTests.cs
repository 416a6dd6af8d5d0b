/*
 * Walks the multiplayer screens from the title through home's shortcut bar and battle menu. It
 * checks the rooms that PhotonService holds and the game record the server stored. The constructor
 * points POT_SERVER at the test server and adds two cleared maps before the game loads. It then
 * taps through to ui_multi_top, where every test begins. otherRoom creates a room under another
 * user id and switches back to the player's own id, so that room appears in the guest list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using pot;
using Xunit;

// Multiplayer, from home's battle menu: the host opens a room on a cleared quest map, a guest
// joins another player's room; both end asking for the battle with the room's game.
public class MultiTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public MultiTests()
	{
		// Photon's cloud is the one that this test's server keeps, as stubs/start gives it.
		System.Environment.SetEnvironmentVariable("POT_SERVER", world.server.ApiUrl);
		// Multiplayer opens with the clear of its map.
		JsonObject player = world.server.players.load(Env.PlayerID);
		foreach (int map in new[] { 1000102, 1000103 })
		{
			player["stage_clear"].AsArray().Add(new JsonObject { ["map_id"] = map, ["achievement"] = 0, ["date_open"] = "2025-01-01 00:00:00", ["date_clear"] = "2025-01-01 00:00:00" });
		}
		world.server.players.save(player);
		world.waitFor("ui_title/title/back");
		world.run("wait 1\ntap back");
		world.waitFor("ui_home");
		// The shortcut bar's items[1] opens the battle menu, whose buttons[2] leads to the
		// multiplayer top; the waits let each screen settle before the next tap.
		world.run("wait 1\ntap ui_root/m_shortcutBar/items[1]\nwait 2\ntap ui_topmenu_battle/items/buttons[2]");
		world.waitFor("ui_multi_top/button[0]");
		world.run("wait 2");
	}

	public void Dispose()
	{
		world.Dispose();
	}

	JsonNode game
	{
		get { return world.server.players.load(Env.PlayerID)["game"]; }
	}

	// Another player of this version opens a room on the map, for those of the rank and above.
	static RoomInfo otherRoom(string id, int map, int rank)
	{
		// The player's own id is kept so the connection can be switched back once the room exists.
		string me = PhotonService.player.userId;
		// Connecting under id makes that id the room's creator; the PlayerInfo string set next is
		// also parsed for the room's owner property.
		PhotonService.ConnectUsingSettings(Env.networkVersionString, id, null);
		string owner = "{\"player_id\":" + id + ",\"name\":\"other\",\"rank\":30,\"party\":[]}";
		PhotonService.player.customProperties["PlayerInfo"] = owner;
				// join_id1 to join_id3 are the guest slots, 0 while free, and rank is the lowest
				// rank let in, as the rank 20 room in the last test shows.
				PhotonService.CreateRoom(id, new Hashtable {
			{ "room_id", id }, { "owner_id", id }, { "game_id", 0 }, { "status", 0 }, { "rank", rank }, { "friend", 0 }, { "pin", 0 },
			{ "r_map_id", map }, { "join_id1", 0 }, { "join_id2", 0 }, { "join_id3", 0 }, { "owner", MiniJSON.Json.Deserialize(owner) },
		}, 4, null);
		PhotonService.ConnectUsingSettings(Env.networkVersionString, me, null);
		// The room is looked up by name in the list so tests can read its properties and player
		// count afterwards.
		return System.Array.Find(PhotonService.GetRoomList(), r => r.name == id);
	}

	[Fact]
	public void TheHostOpensARoomOnAClearedMapAndStartsItsGame()
	{
		world.run("tap button[0]\nwait 2\ntap rankButtons[1]\ntap decideButton\nwait 3");
		world.waitFor("ui_multi_quest_select/scroll/client/1000102");
		// 1000104 has no entry in stage_clear, so no button for it may appear.
		Assert.Null(world.find("1000104"));
		world.run("tap 1000102\nwait 3");
		world.waitFor("ui_multi_party_select/startButton");

		RoomInfo room = PhotonService.room;
		// The host is inside the room it opened, and that room is the only one listed.
		Assert.Equal(room, PhotonService.GetRoomList()[0]);
		Assert.Equal(20, room.customProperties["rank"]);
		Assert.Equal(1000102, room.customProperties["r_map_id"]);
		Assert.Equal("Rank 1", world.text("ui_multi_party_select/members[0]/playerRank"));

		world.run("tap startButton\nwait 2");
		// Once the game starts the room list must be empty.
		Assert.Empty(PhotonService.GetRoomList());
		Assert.Equal("main", world.scene);
		Assert.Equal((int)UsrGameRequest.eGameType.eMulti, (int)game["game_type"]);
		Assert.Equal(1000102, (int)game["reference_map_id"]);
		// map_id is the short id 102 of reference id 1000102, and deck 7 is the multiplayer party.
		Assert.Equal(102, (int)game["map_id"]);
		Assert.Equal(7, (int)game["deck_id"]);
	}

	[Fact]
	public void AGuestJoinsAnotherPlayersRoomAndStartsWithItsHost()
	{
		RoomInfo room = otherRoom("200", 1000101, 1);
		world.run("tap button[1]\nwait 3");
		world.waitFor("ui_multi_party_select/scroll/client/200");
		Assert.Equal("MAP 1-1", world.text("ui_multi_party_select/scroll/client/200/mapNumber"));
		Assert.Equal("あと3人", world.text("ui_multi_party_select/scroll/client/200/remainMember"));

		world.run("tap ui_multi_party_select/scroll/client/200/okButton\nwait 1");
		Assert.Equal(room, PhotonService.room);
		// Joining writes the player's id into the first guest slot of the room's properties.
		Assert.Equal(Env.PlayerID, room.customProperties["join_id1"]);
		Assert.Equal("other", world.text("ui_multi_party_select/members[0]/playerName"));
		Assert.Equal("Rank 1", world.text("ui_multi_party_select/members[1]/playerRank"));
		// A guest gets no start button; the test sends the host's gameStart RPC itself.
		Assert.Null(world.find("startButton"));

		PhotonService.RPC("gameStart");
		world.run("wait 2");
		Assert.Equal("main", world.scene);
		// Two player infos, for the host and the guest.
		Assert.Equal(2, UsrData.GameMultiPlayerInfo.Count);
		Assert.Equal((int)UsrGameRequest.eGameType.eMulti, (int)game["game_type"]);
		Assert.Equal(1000101, (int)game["reference_map_id"]);
	}

	[Fact]
	public void AGuestBelowTheRoomsRankStaysOutAndLeavingFreesTheSlot()
	{
		otherRoom("200", 1000101, 20);
		RoomInfo low = otherRoom("300", 1000101, 1);
		// The rank 20 room refuses this rank 1 player, who stays outside any room.
		world.run("tap button[1]\nwait 3\ntap ui_multi_party_select/scroll/client/200/okButton\nwait 1");
		Assert.Null(PhotonService.room);

		world.run("tap ui_multi_party_select/scroll/client/300/okButton\nwait 1");
		Assert.Equal(low, PhotonService.room);
		world.run("tap ui_root/m_commonButtons/backButton\nwait 2");
		Assert.Null(PhotonService.room);
		// Going back resets the guest slot to 0 and leaves only the owner counted.
		Assert.Equal(0, low.customProperties["join_id1"]);
		Assert.Equal(1, low.playerCount);
	}
}
