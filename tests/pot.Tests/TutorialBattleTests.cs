using System;
using pot;
using UnityEngine;
using Xunit;

// The tutorial's two battles as the player plays them from the title (steps 2 and 5): the
// hostess's talk, the dolls put where she shows, the battle to its clear and the result.
public class TutorialBattleTests : IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public TutorialBattleTests()
	{
		MainUpdate.tutorial_scene_2 = null;
		MainUpdate.tutorial_scene_5 = null;
		ui_gameClear_result.tutorial_scene_2 = null;
	}

	public void Dispose()
	{
		world.Dispose();
	}

	// The player is at that step of the tutorial, on the first run through it, at the title.
	void startAt(int step)
	{
		world.waitFor("ui_title/title/back");
		world.until(() => world.text("versionText") != "");
		UsrData.LocalSettings.isTutorial = true;
		UsrData.LocalSettings.TutorialStep = step;
		world.run("tap back");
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
		for (int i = 0; i < 300 && UsrData.LocalSettings.TutorialStep != 3 && UsrData.LocalSettings.TutorialStep != 6; i++)
		{
			world.run(world.find("textArea") != null ? "tap textArea" : world.find("backyard") != null ? "tap backyard" : "wait 0.5");
		}
	}

	int serverStep
	{
		get { return (int)world.server.players.load(Env.PlayerID)["tutorial_step"]; }
	}

	[Fact]
	public void TheSecondStepsBattleIsWonWithTheTwoDollsPutWhereTheHostessShows()
	{
		startAt(2);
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
		Assert.Equal(3, UsrData.LocalSettings.TutorialStep);
		Assert.Equal(3, serverStep);
		Assert.Equal(10, (int)world.server.players.load(Env.PlayerID)["status"]["exp"]);
	}

	[Fact]
	public void TheFifthStepsBattleTeachesPuttingSkillsWithdrawingItemsAndMovingToItsResult()
	{
		startAt(5);
		Func<int> at = () => MainUpdate.tutorial_scene_5 == null ? 0 : (int)MainUpdate.tutorial_scene_5.Phase;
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
		Assert.NotNull(world.waitFor("ui_gameClear_result"));

		result();
		Assert.Equal(6, UsrData.LocalSettings.TutorialStep);
		Assert.Equal(6, serverStep);
	}
}
