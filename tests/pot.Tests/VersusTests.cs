using System.Collections.Generic;
using System.Text.Json.Nodes;
using pot;
using Xunit;

// Versus: no line of the game leads to its screens but ui_oppose_result, which goes on to the menu
// (ui_oppose_menu), and no line leads to that result (the battle ends on ui_gameClear_result), so
// the tests open them from home as those lines do. Another player is on the server, as helper and
// opponent; the player's defence party (7) holds a doll and the attack party (8) none.
public class VersusTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);
	readonly long other;

	public VersusTests()
	{
		long time = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		var form = new Dictionary<string, string> { { "hash", PotServer.Server.hash(time.ToString()) }, { "timestamp", time.ToString() }, { "player_id", "0" }, { "device_id", "other" }, { "name", "other" } };
		string reply = new System.Net.Http.HttpClient().PostAsync(world.server.ApiUrl + "/player/create", new System.Net.Http.FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
		other = (long)JsonNode.Parse(reply)["data"]["player"]["player_id"];
		JsonObject player = world.server.players.load(Env.PlayerID);
		player["decks"][7]["unit_id"][0] = player["decks"][1]["unit_id"][0].DeepClone();
		world.server.players.save(player);

		world.waitFor("ui_title/title/back");
		world.run("wait 1\ntap back");
		world.waitFor("ui_home");
		world.run("wait 1");
	}

	public void Dispose()
	{
		world.Dispose();
	}

	JsonObject server
	{
		get { return world.server.players.load(Env.PlayerID); }
	}

	void open(string scene)
	{
		ui_root.instance.fadeToEnd(scene);
		world.run("wait 3");
	}

	[Fact]
	public void AWinShowsItsRewardsThenTheMenuAndTheRecordOfOpponents()
	{
		// The versus game with the other player as helper, ended as the battle ends one.
		UsrData.gameHelper(null, null);
		world.run("wait 1");
		UsrData.createVsGame();
		UsrData.GameRequest.FriendID = other;
		UsrData.gameRequestSend();
		world.run("wait 1");
		UsrData.gameResultSend(0, new int[0], new int[0], 0, 0, false, other);
		world.run("wait 1");
		Assert.Equal(1, (int)server["status"]["vs_win"]);

		open("ui_oppose_result");
		world.run("tap 0,0\nwait 5\ntap 0,0\nwait 3");
		Assert.Equal((int)server["status"]["coin"], UsrData.Status.Coin);
		world.run("tap ui_oppose_result/friendApplyDialog(Clone)/buttons[0]\nwait 3");
		Assert.Equal("ui_oppose_menu", world.scene);

		world.run("tap ui_oppose_menu/buttons[3]\nwait 3");
		Assert.Equal("ui_oppose_record", world.scene);
		Assert.Equal("1", world.text("ui_oppose_record/vs_oppose_result/clip/client/opponent(Clone)/rankText"));
	}

	[Fact]
	public void TheMenuAsksForAPartyAndSendsADefenceWithoutHelper()
	{
		open("ui_oppose_menu");
		world.run("tap ui_oppose_menu/buttons[0]\nwait 2");
		world.run("tap ui_oppose_menu/dialog_parent/noPartyDialog(Clone)/buttons[0]\nwait 2");
		Assert.Null(world.find("noPartyDialog(Clone)"));
		Assert.Null(server["game"]);

		world.run("tap ui_oppose_menu/buttons[1]\nwait 2\ntap ui_oppose_menu/dialog_parent/helperAskDialog(Clone)/buttons[1]\nwait 2");
		Assert.Equal("ui_defence_map", world.scene);
		Assert.Equal((int)UsrGameRequest.eGameType.eDefence, (int)server["game"]["game_type"]);
		Assert.Equal(0L, UsrData.GameRequest.FriendID);
	}

	[Fact]
	public void TheMatchingOffersTheServersHelpersAsOpponents()
	{
		open("ui_oppose_matching");
		Assert.NotNull(world.find("ui_oppose_matching/scroll_pane/client/matching(Clone)"));
		Assert.Equal(other, UsrData.FriendCanditate.Data[0].PlayerID);
	}
}
