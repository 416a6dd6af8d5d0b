using System;
using pot;
using Xunit;

// The tutorial as a new player plays it from the title with the player's taps only: the first
// quest, the hostess's two battles and their results, the party and the enhance, the difficulty
// and the helper, the first summon, to its end at a home whose shortcut bar is free.
public class TutorialTests : IDisposable
{
	readonly GameWorld world = new GameWorld();

	public TutorialTests()
	{
		MainUpdate.tutorial_scene_2 = null;
		MainUpdate.tutorial_scene_5 = null;
		ui_gameClear_result.tutorial_scene_2 = null;
		ui_quest.setOpenSheet(-1);
	}

	public void Dispose()
	{
		world.Dispose();
		ui_quest.setOpenSheet(-1);
	}

	// Taps the hostess's text while she speaks, until the tutorial is at the step.
	void talkTo(Func<int> at, int step)
	{
		talkUntil(() => at() == step);
	}

	void talkUntil(Func<bool> done)
	{
		for (int i = 0; i < 3000 && !done(); i++)
		{
			world.run(world.find("textArea") != null ? "tap textArea" : "wait 0.1");
		}
		Assert.True(done());
	}

	// Taps through the result screen to the end of its own tutorial.
	void result()
	{
		int step = UsrData.LocalSettings.TutorialStep;
		for (int i = 0; i < 300 && UsrData.LocalSettings.TutorialStep == step; i++)
		{
			world.run(world.find("textArea") != null ? "tap textArea" : world.find("backyard") != null ? "tap backyard" : "wait 0.5");
		}
	}

	void tapText(string tutorial, int times)
	{
		for (int i = 0; i < times; i++)
		{
			world.run("tap " + tutorial + "/textArea\nwait 1");
		}
	}

	void tapWhenReady(string name)
	{
		world.waitFor(name);
		world.run("wait 2\ntap " + name);
	}

	int serverStep
	{
		get { return (int)world.server.players.load(Env.PlayerID)["tutorial_step"]; }
	}

	int units
	{
		get { return world.server.players.load(Env.PlayerID)["units"].AsArray().Count; }
	}

	[Fact]
	public void ANewPlayerPlaysTheTutorialToItsEndAtAFreeHome()
	{
		// The first quest's talk, to the first stage, and its party.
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
		tapText("newtutorial_1_1", 13);
		world.run("tap " + QuestTests.AdvButton);
		tapWhenReady("ui_quest_party_select/start_button");

		// The first battle: the two dolls put where the hostess shows.
		Func<int> at = () => MainUpdate.tutorial_scene_2 == null ? 0 : (int)MainUpdate.tutorial_scene_2.Phase;
		talkTo(at, 21);
		// A doll put anywhere else is not taken.
		world.run("drag card_0 10,3\nwait 0.5");
		Assert.Equal(21, at());
		world.run("drag card_0 11,2");
		talkTo(at, 27);
		world.run("drag card_1 10,3");
		talkTo(at, 33);
		world.run("tap tap_pictureObject[0]\nwait 0.5\ntap tap_pictureObject[1]");
		talkUntil(() => world.find("ui_gameClear_result") != null);
		result();
		world.waitFor("ui_home");
		Assert.Equal(3, serverStep);
		Assert.Equal(10, (int)world.server.players.load(Env.PlayerID)["status"]["exp"]);
		int dolls = units;

		// The party, then the enhance of the tutorial's dolls and its result.
		world.run("wait 2\ntap ui_root/m_shortcutBar/items[2]\nwait 2\ntap ui_topmenu_puppet/items/buttons[0]\nwait 4");
		Assert.Equal("ui_dollmenu_party", world.scene);
		tapText("newtutorial_3_4", 2);
		world.run("tap ui_root/m_shortcutBar/items[2]\nwait 2");
		tapText("newtutorial_3_4", 1);
		world.run("tap ui_topmenu_puppet/items/buttons[1]\nwait 5");
		Assert.Equal("ui_dollmenu_enhance", world.scene);
		tapText("newtutorial_3_5", 2);
		DollTests.tapUnit(world, 6);
		world.run("wait 2");
		tapText("newtutorial_3_5", 2);
		world.run("tap card_button[0]\nwait 4");
		tapText("newtutorial_3_5", 2);
		foreach (long id in new long[] { 2, 3, 4, 5 })
		{
			DollTests.tapUnit(world, id);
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
		Assert.Equal(4, serverStep);
		// The tutorial's dolls are not the player's.
		Assert.Equal(dolls, units);

		// The difficulty, the quest and the helper, to the second battle.
		world.run("wait 2\ntap ui_root/m_shortcutBar/items[1]\nwait 2\ntap ui_topmenu_battle/items/buttons[0]");
		tapWhenReady("newtutorial_4_2/textArea");
		world.run("wait 1\ntap ui_quest_difficulty_select/beginner/button");
		tapWhenReady("newtutorial_4_3/textArea");
		world.run("wait 1\ntap newtutorial_4_3/textArea");
		tapWhenReady(QuestTests.AdvButton);
		tapWhenReady("newtutorial_4_4/textArea");
		world.run("wait 1\ntap newtutorial_4_4/textArea\nwait 1\ntap newtutorial_4_4/textArea\nwait 1\ntap " + QuestTests.Helper);
		tapWhenReady("ok_button");
		tapWhenReady("ui_quest_party_select/start_button");

		// The second battle teaches putting, skills, withdrawing, items and moving.
		at = () => MainUpdate.tutorial_scene_5 == null ? 0 : (int)MainUpdate.tutorial_scene_5.Phase;
		talkTo(at, 5);
		world.run("drag card_0 11,5");
		talkTo(at, 6);
		world.run("drag card_1 6,3");
		talkTo(at, 13);
		world.run("drag card_2 9,4");
		talkTo(at, 20);
		world.run("drag card_8 9,2");
		talkTo(at, 26);
		// The first doll's window, and its skill with the orbs that the helper's defeats gave.
		world.run("tap 11,5");
		talkTo(at, 29);
		world.run("tap main/battleWindowManager/battleWindowPrefab(Clone)/buttons[0]");
		talkTo(at, 35);
		// Two dolls are withdrawn to the hand, then a third put.
		world.run("drag 11,5 handDrop");
		Assert.Equal(36, at());
		world.run("drag 9,4 handDrop");
		talkTo(at, 41);
		world.run("drag card_3 5,3");
		talkTo(at, 45);
		world.run("drag holy_water 9,2");
		talkTo(at, 56);
		world.run("drag 9,2 4,4");
		Assert.Equal(57, at());
		world.waitFor("ui_gameClear_result");
		result();
		world.waitFor("ui_home");
		Assert.Equal(6, serverStep);

		// The first summon.
		dolls = units;
		world.run("wait 2\ntap ui_root/m_shortcutBar/items[3]\nwait 5");
		Assert.Equal("ui_summon", world.scene);
		tapText("newtutorial_6_2", 7);
		world.run("tap ui_summon/playButtonUp\nwait 3");
		world.run("tap ui_summon/dialogPrefab(Clone)/buttons[1]\nwait 5");
		Assert.Equal("ui_summon_set", world.scene);
		Assert.Equal(dolls + 1, units);

		// The home ends the tutorial, and its shortcut bar takes every tap.
		world.run("wait 2\ntap ui_root/m_shortcutBar/items[0]");
		world.waitFor("ui_home");
		Assert.Equal(8, serverStep);
		Assert.False(UsrData.LocalSettings.isTutorial);
		world.run("wait 2\ntap ui_root/m_shortcutBar/items[2]\nwait 2\ntap ui_topmenu_puppet/items/buttons[0]\nwait 4");
		Assert.Equal("ui_dollmenu_party", world.scene);
		Assert.Null(world.find("newtutorial_3_4"));
	}
}
