using pot;
using UnityEngine;
using Xunit;

// The home screen of a player past the tutorial and the HUD over it: the header bar, the shortcut
// bar and its top menus, the back key.
public class HomeTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public HomeTests()
	{
		world.waitFor("ui_title/title/back");
		world.run("wait 1\ntap back");
		world.waitFor("ui_home");
		world.run("wait 1");
	}

	public void Dispose()
	{
		world.Dispose();
	}

	[Fact]
	public void TheTitleLeadsHomeWithThePlayersValuesInTheHeader()
	{
		Assert.Equal("ui_home", world.scene);
		var status = (System.Text.Json.Nodes.JsonObject)world.server.players.load(Env.PlayerID)["status"];
		Assert.Equal((int)status["coin"], world.find("labelCoin").GetComponent<headerNum>().value);
		Assert.Equal((int)status["holystone"], world.find("labelStone").GetComponent<headerNum>().value);
		Assert.Equal((float)(int)status["stamina"] / (int)status["staminamax"], world.find("gaugeStamina").GetComponent<BarGage>().value);
	}

	[Fact]
	public void TheBattleMenuLeadsToTheQuestSelection()
	{
		world.run("tap ui_root/m_shortcutBar/items[1]\nwait 2");
		Assert.Equal("ui_topmenu_battle", ui_root.instance.CurrenTopMenu);
		world.run("tap ui_topmenu_battle/items/buttons[0]\nwait 2");
		Assert.Equal("ui_quest_difficulty_select", world.scene);
		Assert.Null(world.find("ui_topmenu_battle"));
	}

	[Fact]
	public void TheBackKeyAsksBeforeTheGameEnds()
	{
		world.run("key escape\nwait 2\ntap m_dialogNoYes(Clone)/buttons[1]\nwait 2");
		Assert.False(Application.quitRequested);
		Assert.Null(world.find("m_dialogNoYes(Clone)"));
		world.run("key escape\nwait 2\ntap m_dialogNoYes(Clone)/buttons[0]\nwait 2");
		Assert.True(Application.quitRequested);
	}
}
