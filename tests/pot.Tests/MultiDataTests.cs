/*
 * Drives UsrData's multiplayer and versus calls against the game server that GameWorld starts,
 * then reads the player's saved JSON back through world.server.players to see what the server
 * kept. The constructor registers a second player by posting straight to /player/create. It then
 * edits the stored player and waits at the title until UsrData is ready, so the game loads the
 * edited player. The play helper runs one request-and-result round, and the tests compare
 * UsrData's parsed results with the server's status.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using pot;
using Xunit;

// The player's data behind the multiplayer and versus screens, through UsrData against the server
// stand-in: versus results, opponents, a room's player info and friend requests. Another player is
// on the server; the player's first multiplayer party (7) holds a doll in its second place.
public class MultiDataTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);
	/// <summary>
	/// The second player's id, read from the create reply's data.player.player_id; it is the
	/// opponent in gameResultSend and the target of friend requests.
	/// </summary>
	readonly long other;

	public MultiDataTests()
	{
		long time = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// The form carries the hash of the timestamp string beside the timestamp itself, as
		// ServerTests' post does; player_id is 0 for a player being created.
		var form = new Dictionary<string, string> { { "hash", PotServer.Server.hash(time.ToString()) }, { "timestamp", time.ToString() }, { "player_id", "0" }, { "device_id", "other" }, { "name", "other" } };
		// Blocking on Result puts the other player on the server before the game starts.
		string reply = new System.Net.Http.HttpClient().PostAsync(world.server.ApiUrl + "/player/create", new System.Net.Http.FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
		other = (long)JsonNode.Parse(reply)["data"]["player"]["player_id"];
		JsonObject player = world.server.players.load(Env.PlayerID);
		// DeepClone is needed because a JsonNode can have only one parent; assigning the node from
		// decks[1] directly would throw.
		player["decks"][7]["unit_id"][1] = player["decks"][1]["unit_id"][2].DeepClone();
		world.server.players.save(player);
		world.waitFor("ui_title/title/back");
		world.until(() => UsrData.IsReady);
	}

	public void Dispose()
	{
		world.Dispose();
	}

	/// <summary>
	/// Loaded from the server's store on every get, so each read shows the state after the latest
	/// call, not a snapshot.
	/// </summary>
	JsonObject status
	{
		get { return world.server.players.load(Env.PlayerID)["status"].AsObject(); }
	}

	/// <summary>
	/// Any type other than eVs goes through editDefenceMap; either way the request must get a game
	/// id before the result is posted against other.
	/// </summary>
	void play(UsrGameRequest.eGameType type)
	{
		if (type == UsrGameRequest.eGameType.eVs)
		{
			UsrData.createVsGame();
		}
		else
		{
			UsrData.editDefenceMap();
		}
		UsrData.gameRequestSend();
		world.until(() => UsrData.GameRequest.GameID != 0);
		UsrData.gameResultSend(0, new int[0], new int[0], 0, 0, false, other);
		world.until(() => UsrData.GameResult != null);
	}

	[Fact]
	public void VersusWinsCountUpWithTheirCoinsAndADefenceEditWinsNothing()
	{
		// After two versus wins the coins must have grown by twice the first win item's amount; a
		// win item of 100 coins would leave coin + 200.
		int coin = (int)status["coin"];
		play(UsrGameRequest.eGameType.eVs);
		play(UsrGameRequest.eGameType.eVs);
		Assert.Equal(2, UsrData.OpposeResult.TotalWinCnt);
		Assert.Equal(2, UsrData.OpposeResult.ContinuityWinCnt);
		Assert.Equal(ItemKind.coin, UsrData.OpposeResult.WinItems.Data[0].itemKind);
		Assert.Equal(coin + 2 * UsrData.OpposeResult.WinItems.Data[0].itemAmount, (int)status["coin"]);

		// The defence edit runs the same round but must leave vs_win at 2 and the coins unchanged.
		play(UsrGameRequest.eGameType.eDefence);
		Assert.Equal(2, (int)status["vs_win"]);
		Assert.Equal(coin + 2 * UsrData.OpposeResult.WinItems.Data[0].itemAmount, (int)status["coin"]);
	}

	[Fact]
	public void TheOpponentsAreTheHelpersOnOffer()
	{
		Assert.Empty(UsrLibraryOpponentData.createCanditate().Data);
		UsrData.gameHelper(null, null);
		world.until(() => UsrData.FriendCanditate != null);
		UsrOpponentData opponent = UsrLibraryOpponentData.createCanditate().Data[0];
		Assert.Equal(other, opponent.FriendStatus.PlayerID);
		Assert.False(opponent.Win);
	}

	[Fact]
	public void ARoomsPlayerInfoCarriesTheMultiplayerPartyInItsPlaces()
	{
		UsrData.createMultiGuest();
		// The room info is rebuilt from its own toJson through MiniJSON, so the check covers the
		// serialised form.
		UsrMultiPlayerInfo info = new UsrMultiPlayerInfo(MiniJSON.Json.Deserialize(UsrData.GameMultiPlayerInfo[0].toJson()) as Dictionary<string, object>);
		Assert.Equal(UsrData.Status.Rank, info.Rank);
		Assert.Null(info.Party.Units[0]);
		Assert.Equal(UsrData.Deck[7].Units[1].MstID, info.Party.Units[1].MstID);
		Assert.Equal(UsrData.Deck[7].Units[1].Level, info.Party.Units[1].Level);
	}

	[Fact]
	public void AFriendRequestWaitsOnTheServerAndAFullListRefusesIt()
	{
		int? answer = null;
		// The callback's first argument is the reply status; 1 means the request was accepted.
		UsrData.friendRequest(other, 1, (s, result, usr_data) => answer = s);
		world.until(() => answer != null);
		Assert.Equal(1, answer);
		Assert.Contains(world.server.players.load(other)["friend_requested"].AsArray(), f => (long)f == Env.PlayerID);

		// The receiver's pending list is emptied and its friendmax set to 0, so the second request
		// finds its list full and must not be stored.
		JsonObject full = world.server.players.load(other);
		full["friend_requested"] = new JsonArray();
		full["status"]["friendmax"] = 0;
		world.server.players.save(full);
		answer = null;
		UsrData.friendRequest(other, 1, (s, result, usr_data) => answer = s);
		world.until(() => answer != null);
		Assert.NotEqual(1, answer);
		Assert.Empty(world.server.players.load(other)["friend_requested"].AsArray());
	}
}
