using System.Text.Json.Nodes;
using pot;
using Xunit;

// The tutorial's steps on the quest selection: the first quest screen after the terms
// (newtutorial_1_1) up to its battle's request.
public class QuestTutorialTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld();

	public void Dispose()
	{
		world.Dispose();
	}

	[Fact]
	public void TheFirstQuestScreenLeadsThroughThePartyToTheFirstBattle()
	{
		world.waitFor("ui_title/title/back");
		world.until(() => world.text("versionText") != "");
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

		world.run("tap ui_quest/uiQuestPrefab(Clone)/mapSelectScene(Clone)/button");
		world.waitFor("ui_quest_party_select/start_button");
		Assert.Null(world.find("newtutorial_1_1"));
		world.run("wait 2\ntap start_button");
		world.until(() => !ApiService.isBusy);

		JsonObject player = world.server.players.load(Env.PlayerID);
		Assert.Equal(2, (int)player["tutorial_step"]);
		Assert.Equal(9901, (int)player["game"]["map_id"]);
		Assert.Equal(UsrGameRequest.eGameType.eTutorial, UsrData.GameRequest.GameType);
	}
}
