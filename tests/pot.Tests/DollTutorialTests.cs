using System.Text.Json.Nodes;
using pot;
using UnityEngine;
using Xunit;

// The tutorial's steps on the doll screens and the summon: the third tutorial (the party, then the
// enhance of the tutorial's dolls and its result, which leads home) and the sixth (the first
// summon).
public class DollTutorialTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
	}

	// A player who has come home at this step of the tutorial.
	void start(int step, int subStep)
	{
		JsonObject p = world.server.players.load(Env.PlayerID);
		p["tutorial_step"] = step;
		world.server.players.save(p);
		PlayerPrefs.SetString("LocalSettings", "{\"tutorial\":true,\"tutorial_step\":" + step + ",\"tutorial_step2\":1,\"tutorial_sub_step\":" + subStep + ",\"tutorial_first\":1}");
		world.home();
	}

	void tapText(string tutorial, int times)
	{
		for (int i = 0; i < times; i++)
		{
			world.run("tap " + tutorial + "/textArea\nwait 1");
		}
	}

	void tapUnit(long id)
	{
		DollTests.tapUnit(world, id);
	}

	[Fact]
	public void TheThirdTutorialSetsThePartyEnhancesADollAndLeadsHome()
	{
		start(3, 8);
		world.run("tap ui_root/m_shortcutBar/items[2]\nwait 2");
		// The home's steps of this tutorial, which lead to the party entry, are not in the code.
		UsrData.LocalSettings.TutorialSubStep = 11;
		world.run("tap ui_topmenu_puppet/items/buttons[0]\nwait 4");
		Assert.Equal("ui_dollmenu_party", world.scene);
		Assert.NotNull(world.find("newtutorial_3_4"));
		tapText("newtutorial_3_4", 2);
		Assert.Equal(105, UsrData.LocalSettings.TutorialSubStep);
		world.run("tap ui_root/m_shortcutBar/items[2]\nwait 2");
		tapText("newtutorial_3_4", 1);
		world.run("tap ui_topmenu_puppet/items/buttons[1]\nwait 5");

		Assert.Equal("ui_dollmenu_enhance", world.scene);
		tapText("newtutorial_3_5", 2);
		tapUnit(6);
		world.run("wait 2");
		tapText("newtutorial_3_5", 2);
		world.run("tap card_button[0]\nwait 4");
		tapText("newtutorial_3_5", 2);
		foreach (long id in new long[] { 2, 3, 4, 5 })
		{
			tapUnit(id);
		}
		world.run("wait 1");
		tapText("newtutorial_3_5", 1);
		world.run("tap ok_button\nwait 4");
		tapText("newtutorial_3_5", 1);
		world.run("tap enhance_button\nwait 5");

		Assert.Equal("ui_enhance_result", world.scene);
		tapText("newtutorial_3_6", 3);
		world.run("wait 2");
		Assert.Equal("ui_home", world.scene);
		Assert.Equal(4, (int)world.server.players.load(Env.PlayerID)["tutorial_step"]);
		// The tutorial's dolls are not the player's.
		Assert.Equal(4, world.server.players.load(Env.PlayerID)["units"].AsArray().Count);
	}

	[Fact]
	public void TheSixthTutorialSummonsTheFirstDoll()
	{
		start(6, 6);
		world.run("tap ui_root/m_shortcutBar/items[3]\nwait 5");
		Assert.Equal("ui_summon", world.scene);
		Assert.Equal(6, UsrData.LocalSettings.TutorialStep);
		tapText("newtutorial_6_2", 7);
		world.run("tap ui_summon/playButtonUp\nwait 3");
		Assert.Null(world.find("newtutorial_6_2"));
		Assert.NotNull(world.find("newtutorial_6_4"));
		world.run("tap ui_summon/dialogPrefab(Clone)/buttons[1]\nwait 5");

		Assert.Equal("ui_summon_set", world.scene);
		JsonObject p = world.server.players.load(Env.PlayerID);
		Assert.Equal(7, (int)p["tutorial_step"]);
		Assert.Equal(5, p["units"].AsArray().Count);
	}
}
