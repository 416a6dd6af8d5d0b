/*
 * Exercises the game server over real HTTP. Each test builds a Server on its own port with a
 * temporary state folder, creates a player, then posts API calls. It checks the header status, the
 * reply data and the player file the server writes. post adds the hash of the current timestamp,
 * the player id and the session to every form. create stores the new id and session, so later
 * calls speak for that player. call splits a reply into header.status and data, and ok asserts
 * that the status is 1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json.Nodes;
using PotServer;
using Xunit;

// The game-server stand-in's calls of the player's data, over HTTP as ApiService makes them, on a
// server started in the process with the master data of stubs/server/data and a state folder of
// its own.
public class ServerTests : IDisposable
{
	/// <summary>
	/// Shared by all instances and raised through Interlocked.Increment, so each server gets the
	/// next port; the first one is 18801.
	/// </summary>
	static int nextPort = 18800;

	/// <summary>
	/// A fresh folder under the temp path for each test; the server writes player_&lt;id&gt;.json
	/// here, which saved reads back.
	/// </summary>
	readonly string state = Path.Combine(Path.GetTempPath(), "pot-server-" + Guid.NewGuid().ToString("N"));
	readonly Server server;
	readonly HttpClient http = new HttpClient();
	long playerId;
	string session;

	public ServerTests()
	{
		string root = AppContext.BaseDirectory;
		// Walks up the parent folders of the test binaries until one of them holds
		// stubs/server/data.
		while (!Directory.Exists(Path.Combine(root, "stubs/server/data")))
		{
			root = Path.GetDirectoryName(root);
		}
		server = new Server(System.Threading.Interlocked.Increment(ref nextPort), Path.Combine(root, "stubs/server/data"), state);
	}

	public void Dispose()
	{
		// The server is disposed before its state folder is deleted with everything in it.
		server.Dispose();
		Directory.Delete(state, true);
	}

	// The reply's header status and data.
	(int, JsonObject) call(string api, params (string, object)[] fields)
	{
		// A reply without a data object makes AsObject fail, so call suits only replies that carry
		// one; the receipt check reads error_code through post instead.
		JsonObject reply = JsonNode.Parse(post(api, fields)).AsObject();
		return ((int)reply["header"]["status"], reply["data"].AsObject());
	}

	string post(string api, params (string, object)[] fields)
	{
		long timestamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// Before create has run, the session goes out as an empty string and the player id as 0.
		Dictionary<string, string> form = new Dictionary<string, string> {
			{ "hash", Server.hash(timestamp.ToString()) }, { "timestamp", timestamp.ToString() },
			{ "player_id", playerId.ToString() }, { "session_id", session ?? "" },
		};
		foreach ((string key, object value) in fields)
		{
			// InvariantCulture keeps numbers in one format in any locale; a field whose key is
			// already in the form replaces that entry.
			form[key] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}
		return http.PostAsync(server.ApiUrl + "/" + api, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
	}

	JsonObject ok(string api, params (string, object)[] fields)
	{
		(int status, JsonObject data) = call(api, fields);
		Assert.Equal(1, status);
		return data;
	}

	JsonObject create()
	{
		// A new device id each time, so a second create makes a separate player, as the friend
		// test needs.
		JsonObject data = ok("player/create", ("device_id", "dev-" + Guid.NewGuid().ToString("N")), ("name", "tester"));
		playerId = (long)data["player"]["player_id"];
		session = (string)data["session_id"];
		return data;
	}

	JsonObject saved()
	{
		return JsonNode.Parse(File.ReadAllText(Path.Combine(state, "player_" + playerId + ".json"))).AsObject();
	}

	static int num(JsonNode node)
	{
		// A JSON number may be written as an integer or a decimal; parsing the text as a double
		// and casting truncates either form, so 150.0 gives 150.
		return (int)double.Parse(node.ToJsonString(), System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact]
	public void NewPlayerSyncsWithTutorialPartyAndOneLoginBonusADay()
	{
		create();
		JsonObject sync = ok("player/sync");
		Assert.Equal(4, sync["unit"].AsArray().Count);
		JsonArray party = sync["deck"].AsArray().First(d => num(d["deck_id"]) == 1)["unit_id"].AsArray();
		// The four units of a new player fill the first four places of deck 1, in the order of the
		// unit list.
		Assert.Equal(sync["unit"].AsArray().Select(u => num(u["unit_id"])), party.Take(4).Select(num));
		Assert.Equal(1000101, num(sync["stage_clear"]["list"][0]["map_id"]));
		Assert.Single(sync["mail"].AsArray());
		// Day 1 of the consecutive-login table is 1000 coins, already in the status sent.
		Assert.Equal(1, num(sync["login_bonus"]["continuity"]["day"]));
		Assert.Equal(2000, num(sync["player"]["coin"]));
		// A second sync on the same day carries no login bonus.
		Assert.Null(ok("player/sync")["login_bonus"]);

		// Another session of the player is refused.
		session = "stale";
		Assert.Equal(0, call("player/status").Item1);
	}

	[Fact]
	public void MailGiftIsGivenOnceAndOnlyReadUnprotectedMailIsDeleted()
	{
		create();
		long mail = (long)ok("mail/list")["mail"][0]["mail_id"];
		Assert.Equal(0, call("mail/delete", ("mail_id", mail)).Item1);
		JsonObject data = ok("mail/receive", ("mail_id", mail));
		Assert.Equal(10, num(data["player"]["holystone"]));
		// Once received, the gift leaves nothing for receive_all, and the stones stay at 10.
		Assert.Equal(0, num(ok("mail/receive_all")["count"]));
		Assert.Equal(10, num(ok("player/status")["player"]["holystone"]));

		// While protected, the mail survives delete_all; after protection is removed, a single
		// delete succeeds.
		ok("mail/protect", ("mail_id", mail), ("protect", 1));
		ok("mail/delete_all");
		Assert.Single(ok("mail/list")["mail"].AsArray());
		ok("mail/protect", ("mail_id", mail), ("protect", 0));
		ok("mail/delete", ("mail_id", mail));
		Assert.Empty(ok("mail/list")["mail"].AsArray());
	}

	[Fact]
	public void QuestSpendsStaminaAndItsResultClearsTheMapAndOpensTheNext()
	{
		create();
		// A map that isn't open yet is refused.
		Assert.Equal(0, call("game/request", ("game_type", 0), ("reference_map_id", 1000102), ("map_id", 102)).Item1);
		// map_id is the short form of the reference id, 101 for 1000101.
		JsonObject game = ok("game/request", ("game_type", 0), ("reference_map_id", 1000101), ("map_id", 101));
		Assert.Equal(7, num(game["player"]["stamina"]));
		JsonArray drops = game["drop"].AsArray();

		// The drops' ids, joined with commas, are sent back as the items collected.
		string items = string.Join(",", drops.Select(d => num(d["id"])));
		JsonObject result = ok("game/result", ("game_id", game["game_id"]), ("exp", 10), ("items", items), ("achievement", "1,1,0"), ("damage", 5), ("cost", 3));
		Assert.True((bool)result["result"]["first_clear"]);
		Assert.Equal(drops.Count, result["result"]["drop"].AsArray().Count);
		// Map exp 10: 100 coins, half as many again for two achievements; a stone for the first clear.
		Assert.Equal(1000 + 150 + drops.Where(d => num(d["item_kind"]) == 8).Sum(d => num(d["amount"])), num(result["player"]["coin"]));
		// 6 is the new player's stones plus the first-clear stone.
		Assert.Equal(6, num(result["player"]["holystone"]));
		Assert.Equal(10, num(result["player"]["exp"]));
		Assert.Contains(result["stage_clear"]["list"].AsArray(), m => num(m["map_id"]) == 1000102);
		Assert.Equal(2, num(result["player"]["library_quest_advance_data"]["items"][0]["advance_map_number"]));
		// The party takes the map exp too (an N unit needs 70 for level 2).
		Assert.All(result["unit"].AsArray(), u => Assert.Equal(10, num(u["exp"])));

		// The game is over: its result can't be sent twice.
		Assert.Equal(0, call("game/result", ("game_id", game["game_id"])).Item1);
	}

	[Fact]
	public void GachaSpendsItsPriceAndPutsTheUnitsInTheBox()
	{
		create();
		JsonArray menu = ok("gacha/menu")["summon"].AsArray();
		Assert.Equal(3, menu.Count);
		// The normal gacha takes 200 gacha points, which a new player lacks.
		Assert.Equal(0, call("gacha/draw", ("gacha_id", 1000001), ("type", 1)).Item1);
		// Gacha 2000001 is paid from the new player's stones, which it uses up, and its one unit
		// brings the box to five.
		JsonObject draw = ok("gacha/draw", ("gacha_id", 2000001), ("type", 1));
		Assert.Single(draw["puppet"].AsArray());
		Assert.Equal(0, num(draw["player"]["holystone"]));
		Assert.Equal(5, saved()["units"].AsArray().Count);
	}

	[Fact]
	public void EnhanceSpendsCoinsAndMaterialsAndRaisesTheLevel()
	{
		create();
		JsonObject sync = ok("player/sync");
		long[] ids = sync["unit"].AsArray().Select(u => (long)u["unit_id"]).ToArray();
		// Party units can't be materials.
		Assert.Equal(0, call("unit/enhance", ("base_id", ids[0]), ("material_ids", ids[1])).Item1);
		// Cutting deck 1 down to the base unit frees the other three to serve as materials.
		ok("player/update", ("deck", "{\"deck\":[{\"deck_id\":1,\"unit_id\":[" + ids[0] + ",0,0,0,0]}]}"));

		// Two N level 1 materials give 100 exp each, 150 for the one of the base's attribute (Wood
		// base 31000800; materials 11000200 Fire, 21000500 Water): 200 exp, 20 coins.
		JsonObject data = ok("unit/enhance", ("base_id", ids[0]), ("material_ids", ids[1] + "," + ids[2]));
		JsonObject unit = data["unit"].AsArray().First(u => (long)u["unit_id"] == ids[0]).AsObject();
		// 200 exp carries the base from level 1 to 3 with 40 left over, so levels 1 to 3 take 160.
		// That is 70 for level 2, as noted in the quest test, and 90 for level 3.
		Assert.Equal(3, num(unit["level"]));
		Assert.Equal(40, num(unit["exp"]));
		Assert.Equal(2000 - 20, num(data["player"]["coin"]));
		// Only the base and the unused fourth unit remain; both materials are gone.
		Assert.Equal(2, data["unit"].AsArray().Count);
	}

	[Fact]
	public void SaleRefusesAPartyUnitOrOneNotThePlayersAndSellsNothing()
	{
		create();
		long[] ids = ok("player/sync")["unit"].AsArray().Select(u => (long)u["unit_id"]).ToArray();
		int coins = num(saved()["status"]["coin"]);
		// ids[1] is still in deck 1, so its sale is refused.
		Assert.Equal(0, call("unit/sale", ("unit_ids", ids[1])).Item1);
		ok("player/update", ("deck", "{\"deck\":[{\"deck_id\":1,\"unit_id\":[" + ids[0] + ",0,0,0,0]}]}"));
		// ids[1] is free now, but the batch also names an id past the highest, which no unit has.
		// The whole sale is refused, and the unit count and coins stay as they were.
		Assert.Equal(0, call("unit/sale", ("unit_ids", ids[1] + "," + (ids.Max() + 1))).Item1);
		Assert.Equal(ids.Length, saved()["units"].AsArray().Count);
		Assert.Equal(coins, num(saved()["status"]["coin"]));
	}

	[Fact]
	public void StonesBuyBoxRoomAndReceiptsAreRefused()
	{
		create();
		JsonObject data = ok("unit/box_extend");
		// One extension raises puppetmax to 55 and leaves 4 stones.
		Assert.Equal(55, num(data["player"]["puppetmax"]));
		Assert.Equal(4, num(data["player"]["holystone"]));
		// The receipt reply is read through post because only its header's error_code is checked.
		Assert.Equal(Errors.Unpaid, num(JsonNode.Parse(post("shop/receipt_android", ("store_id", 1), ("receipt", "x"), ("signature", "y")))["header"]["error_code"]));
	}

	[Fact]
	public void MigrationCodeMovesThePlayerToTheNewDeviceOnce()
	{
		create();
		long first = playerId;
		string code = (string)ok("player/migration_create")["code"];
		// A code works only with its own player id and the right text; after use, device and
		// session are the new ones, and the same code is refused a second time.
		Assert.Equal(0, call("player/migration_input", ("migration_player_id", first), ("code", "wrong"), ("device_id", "new")).Item1);
		JsonObject data = ok("player/migration_input", ("migration_player_id", first), ("code", code), ("device_id", "new"));
		Assert.Equal("new", (string)saved()["device_id"]);
		Assert.Equal((string)data["session_id"], (string)saved()["session_id"]);
		Assert.Equal(0, call("player/migration_input", ("migration_player_id", first), ("code", code), ("device_id", "other")).Item1);
	}

	[Fact]
	public void FriendRequestWaitsOnBothSidesAndHelpersListOtherPlayers()
	{
		create();
		// The first player's id and session are kept before the second create replaces them, so
		// the request comes from the second player.
		long other = playerId;
		string otherSession = session;
		create();
		JsonArray helpers = ok("game/helper")["friend"].AsArray();
		Assert.Equal(other, (long)helpers.Single()["player_id"]);
		Assert.NotNull(helpers.Single()["unit"]);
		ok("friend/request", ("friend_id", other), ("kind", 1));
		// After the request the helper entry's friend_status turns to 2.
		Assert.Equal(2, num(ok("game/helper")["friend"][0]["friend_status"]));
		Assert.Contains(saved()["friend_requests"].AsArray(), f => (long)f == other);
		// Switching playerId makes saved read the first player's file, where the request waits as
		// friend_requested.
		playerId = other;
		Assert.Single(saved()["friend_requested"].AsArray());
	}
}
