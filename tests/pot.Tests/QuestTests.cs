using System.Collections.Generic;
using System.Text.Json.Nodes;
using pot;
using Xunit;

// The quest selection as a player past the tutorial uses it: the difficulty, the quest, the
// helper and the party, up to the battle's request.
public class QuestTests : System.IDisposable
{
	const string AdvButton = "ui_quest/uiQuestPrefab(Clone)/mapSelectScene(Clone)/button";

	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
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

	// From the title to the difficulty select, as the battle menu's quest item (TopMenuBattle)
	// that the home's shortcut bar opens leads there.
	void toDifficultySelect()
	{
		world.waitFor("ui_title/title/back");
		world.until(() => world.text("versionText") != "");
		ui_root.instance.fadeToEnd("ui_quest_difficulty_select", "ui_home");
		world.waitFor("ui_quest_difficulty_select/beginner/button");
		world.run("wait 2");
	}

	void tapWhenReady(string name)
	{
		world.waitFor(name);
		world.run("wait 2\ntap " + name);
	}

	[Fact]
	public void APlayerChoosesAQuestAndAHelperAndStartsTheBattle()
	{
		long helper = otherPlayer();
		toDifficultySelect();
		world.run("tap ui_quest_difficulty_select/beginner/button");
		tapWhenReady(AdvButton);
		tapWhenReady("ui_quest_friend_select/friendList/matchingBox(Clone)/button");
		Assert.Equal(helper, UsrData.GameRequest.FriendID);
		world.run("tap ok_button");
		world.waitFor("ui_quest_party_select/start_button");
		world.run("wait 2");
		Assert.Equal("Lv1", world.text("ui_quest_party_select/party/card[10]/cardPrefab/levelText"));
		world.run("tap start_button");
		world.until(() => !ApiService.isBusy);

		JsonObject player = world.server.players.load(Env.PlayerID);
		Assert.Equal(1000101, (int)player["game"]["reference_map_id"]);
		Assert.Equal(7, (int)player["status"]["stamina"]);
		Assert.NotNull(UsrData.GameRequest.FriendUnit);
	}
}
