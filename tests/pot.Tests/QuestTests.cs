using System.Collections.Generic;
using System.Text.Json.Nodes;
using pot;
using Xunit;

// The quest selection: the difficulty, the quest, the helper and the party, up to the battle's
// request, as a player past the tutorial uses it and as the tutorial's steps lead through it.
public class QuestTests : System.IDisposable
{
	const string AdvButton = "ui_quest/uiQuestPrefab(Clone)/mapSelectScene(Clone)/button";
	const string Helper = "ui_quest_friend_select/friendList/matchingBox(Clone)/button";

	GameWorld world;

	public void Dispose()
	{
		world.Dispose();
	}

	// A player in the tutorial at that step, here and on the server.
	GameWorld atTutorialStep(int step)
	{
		GameWorld w = new GameWorld(true);
		UnityEngine.PlayerPrefs.SetString("LocalSettings", "{\"tutorial\":true,\"tutorial_step\":" + step + ",\"tutorial_first\":1}");
		bool done = false;
		ApiService.call("player/tutorial", new Dictionary<string, object> { { "step", step } }, (status, result, usr_data) => done = true, null);
		w.until(() => done);
		return w;
	}

	// Another player on the server, whom the helper select offers.
	long otherPlayer()
	{
		long id = 0;
		ApiService.call("player/create", null, (status, result, usr_data) =>
			id = pot.JsonValue.get<long>((Dictionary<string, object>)((Dictionary<string, object>)result)["player"], "player_id", 0), null);
		world.until(() => id != 0);
		return id;
	}

	void toTitle()
	{
		world.waitFor("ui_title/title/back");
		world.until(() => world.text("versionText") != "");
	}

	// From the title to the difficulty select, as the battle menu's quest item (TopMenuBattle)
	// that the home's shortcut bar opens leads there.
	void toDifficultySelect()
	{
		toTitle();
		ui_root.instance.isTutorialTap = UsrData.LocalSettings.isTutorial;
		ui_root.instance.fadeToEnd("ui_quest_difficulty_select", "ui_home");
		world.waitFor("ui_quest_difficulty_select/beginner/button");
		world.run("wait 2");
	}

	void tapWhenReady(string name)
	{
		world.waitFor(name);
		world.run("wait 2\ntap " + name);
	}

	void start()
	{
		tapWhenReady("ui_quest_party_select/start_button");
		world.until(() => !ApiService.isBusy);
	}

	[Fact]
	public void APlayerChoosesAQuestAndAHelperAndStartsTheBattle()
	{
		world = new GameWorld(true);
		long helper = otherPlayer();
		toDifficultySelect();
		world.run("tap ui_quest_difficulty_select/beginner/button");
		tapWhenReady(AdvButton);
		tapWhenReady(Helper);
		Assert.Equal(helper, UsrData.GameRequest.FriendID);
		world.run("tap ok_button");
		world.waitFor("ui_quest_party_select/start_button");
		world.run("wait 2");
		Assert.Equal("Lv1", world.text("ui_quest_party_select/party/card[10]/cardPrefab/levelText"));
		start();

		JsonObject player = world.server.players.load(Env.PlayerID);
		Assert.Equal(1000101, (int)player["game"]["reference_map_id"]);
		Assert.Equal(7, (int)player["status"]["stamina"]);
		Assert.NotNull(UsrData.GameRequest.FriendUnit);
	}

	[Fact]
	public void TheFirstQuestScreenLeadsThroughThePartyToTheFirstBattle()
	{
		world = new GameWorld();
		toTitle();
		world.run("tap back");
		world.waitFor("agrementDlgPrefab(Clone)");
		world.run("tap buttons[0]");
		world.waitFor("tap_pictureObject[0]");
		for (int panel = 0; panel < 4; panel++)
		{
			world.run("wait 4\ntap tap_pictureObject[" + panel + "]");
		}
		for (int i = 0; i < 13; i++)
		{
			world.run("wait 1\ntap textArea");
		}
		Assert.Equal(32, UsrData.LocalSettings.TutorialSubStep);
		world.run("tap " + AdvButton);
		world.waitFor("ui_quest_party_select/start_button");
		Assert.Null(world.find("newtutorial_1_1"));
		start();

		JsonObject player = world.server.players.load(Env.PlayerID);
		Assert.Equal(2, (int)player["tutorial_step"]);
		Assert.Equal(9901, (int)player["game"]["map_id"]);
		Assert.Equal(UsrGameRequest.eGameType.eTutorial, UsrData.GameRequest.GameType);
	}

	[Fact]
	public void TheFourthTutorialLeadsFromTheDifficultyThroughTheHelperToTheSecondBattle()
	{
		world = atTutorialStep(4);
		long helper = otherPlayer();
		toDifficultySelect();
		tapWhenReady("newtutorial_4_2/textArea");
		tapWhenReady("ui_quest_difficulty_select/beginner/button");
		tapWhenReady("newtutorial_4_3/textArea");
		world.run("wait 1\ntap newtutorial_4_3/textArea");
		tapWhenReady(AdvButton);
		tapWhenReady("newtutorial_4_4/textArea");
		world.run("wait 1\ntap newtutorial_4_4/textArea\nwait 1\ntap newtutorial_4_4/textArea\nwait 1\ntap " + Helper);
		tapWhenReady("ok_button");
		start();

		JsonObject player = world.server.players.load(Env.PlayerID);
		Assert.Equal(5, (int)player["tutorial_step"]);
		Assert.Equal(9902, (int)player["game"]["map_id"]);
		Assert.Equal(helper, UsrData.GameRequest.FriendID);
	}
}
