using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using pot;
using Xunit;

// A quest battle of a player past the tutorial, started as the quest screens start one, to its
// clear and result, or to its game over.
public class QuestBattleTests : IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
	}

	JsonObject me
	{
		get { return world.server.players.load(Env.PlayerID); }
	}

	// Another player on the server, whom the game offers as a helper.
	long helper()
	{
		Dictionary<string, object> made = null;
		ApiService.call("player/create", new Dictionary<string, object> { { "name", "helper" } }, (s, r, u) => made = (Dictionary<string, object>)r, null);
		world.until(() => made != null);
		return pot.JsonValue.get<long>((Dictionary<string, object>)made["player"], "player_id", 0);
	}

	// As the quest screens do: the helpers offered, the game of the stage's map with the helper
	// chosen, its request, then the battle.
	void startQuest(int refMap, long friendId)
	{
		world.waitFor("ui_title/title/back");
		world.until(() => world.text("versionText") != "");
		bool done = false;
		UsrData.gameHelper((s, r, u) => done = true, null);
		world.until(() => done);
		MstStageManagementData map = MstData.LibraryStageManagementData.getStageData(MstData.ReferenceMapIdConvertSheetNumber(refMap),
			MstData.ReferenceMapIdConvertStageNumber(refMap)).Data[MstData.ReferenceMapIdConvertMapNumber(refMap) - 1];
		UsrData.createQuestGame(refMap, map.StageId, map.MapId);
		UsrData.GameRequest.FriendID = friendId;
		done = false;
		UsrData.gameRequestSend((s, r, u) => done = s == 1);
		world.until(() => done);
		ui_root.instance.fadeToEnd("main", true);
		world.waitFor("main/questStartObject(Clone)");
		world.until(() => world.find("main/questStartObject(Clone)") == null);
	}

	bool asked(string scene)
	{
		return File.ReadAllText(Logger.console.path).Contains("ui_root.fadeToEnd(" + scene + ")");
	}

	[Fact]
	public void AQuestIsClearedItsResultRanksThePlayerUpAndTheHelperIsAskedToBeAFriend()
	{
		// Five exp short of rank 2.
		JsonObject player = me;
		player["status"]["exp"] = 45;
		world.server.players.save(player);
		long friend = helper();
		startQuest(1000101, friend);
		int stones = (int)me["status"]["holystone"];
		world.run("drag card_1 12,5\nwait 1\ndrag card_2 9,3\nwait 12\ndrag card_5 11,3\nwait 3\ndrag card_3 6,5");
		// The pause stops the battle until the player goes on with it.
		world.run("tap main/game_buttons/pause");
		world.waitFor("pauseObject(Clone)/buttons[1]");
		world.run("wait 1\ntap pauseObject(Clone)/buttons[1]");
		world.waitFor("ui_gameClear_result");
		for (int i = 0; i < 100 && world.find("ui_gameClear_result/friendApplyDialog(Clone)/buttons[0]") == null; i++)
		{
			world.run("tap backyard\nwait 0.5");
		}
		world.run("wait 1\ntap ui_gameClear_result/friendApplyDialog(Clone)/buttons[0]");
		world.until(() => asked("ui_quest"));

		JsonArray clear = me["stage_clear"].AsArray();
		Assert.False(((string)clear.First(c => (int)c["map_id"] == 1000101)["date_clear"]).StartsWith("0001"));
		Assert.Contains(clear, c => (int)c["map_id"] == 1000102);
		Assert.Equal(2, (int)me["status"]["rank"]);
		Assert.Equal(2, UsrData.Status.Rank);
		Assert.Equal(5, (int)me["status"]["exp"]);
		Assert.Equal(stones + 1, (int)me["status"]["holystone"]);
		// The result screen credits the coins that the server gave: the clear reward and the drops.
		Assert.Equal((int)me["status"]["coin"], UsrData.Status.Coin);
		Assert.Contains(friend, me["friend_requests"].AsArray().Select(f => (long)f));
		Assert.Empty(UnityEngine.Debug.exceptions);
	}

	// No doll is put: the enemies break the crystal, and the game over is told.
	void lose()
	{
		startQuest(1000101, 0);
		world.waitFor("main/gameoverObject(Clone)/buttons[0]");
		world.run("wait 1\ntap main/gameoverObject(Clone)/buttons[0]");
		world.waitFor("main/comebackObject(Clone)/buttons[0]");
		world.run("wait 1");
	}

	[Fact]
	public void ALostBattleGoesOnForAStoneFromTheEnemiesStillToComeToItsClear()
	{
		lose();
		int stones = (int)me["status"]["holystone"];
		world.run("tap main/comebackObject(Clone)/buttons[0]");
		world.until(() => (int)me["status"]["holystone"] == stones - 1);
		world.waitFor("main/questRetryObject(Clone)");
		world.waitFor("ui_gameClear_result");
		Assert.False(((string)me["stage_clear"].AsArray().First(c => (int)c["map_id"] == 1000101)["date_clear"]).StartsWith("0001"));
	}

	[Fact]
	public void ALostBattleWithoutStonesIsGivenUpAndTheGameGoesBackToTheQuest()
	{
		JsonObject player = me;
		player["status"]["holystone"] = 0;
		world.server.players.save(player);
		lose();
		// The server refuses the continue: no stones, and the player goes back to the question.
		world.run("tap main/comebackObject(Clone)/buttons[0]");
		world.waitFor("main/stoneNoneObject(Clone)/buttons[1]");
		world.run("wait 1\ntap main/stoneNoneObject(Clone)/buttons[1]");
		world.waitFor("main/comebackObject(Clone)/buttons[1]");
		world.run("wait 1\ntap main/comebackObject(Clone)/buttons[1]");
		world.waitFor("giveupObject(Clone)/buttons[0]");
		world.run("wait 1\ntap giveupObject(Clone)/buttons[0]");
		world.until(() => asked("ui_quest"));
		Assert.Equal(7, (int)me["status"]["stamina"]);
		Assert.True(((string)me["stage_clear"].AsArray().First(c => (int)c["map_id"] == 1000101)["date_clear"]).StartsWith("0001"));
	}
}
