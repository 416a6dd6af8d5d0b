using System;
using pot;
using Xunit;

// The login bonus that the server gives on the first sign-in of a day, as the home screen's login
// bonus button shows it: the consecutive-login card with the days before today stamped, today's
// reward, then tomorrow's.
public class LoginBonusTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
	}

	[Fact]
	public void TheSecondDayInARowShowsDayTwoAndTomorrowsRewardThenHome()
	{
		var player = world.server.players.load(Env.PlayerID);
		player["login"]["date"] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd");
		player["login"]["continuity_day"] = 1;
		world.server.players.save(player);

		world.home();
		// Day 2 of the table: 100 gacha points.
		Assert.Equal(100, (int)world.server.players.load(Env.PlayerID)["status"]["gachapoint"]);
		world.run("tap ui_home/loginBonus");
		world.until(() => world.find("message_text") != null && world.text("message_text") != "");
		Assert.Equal(string.Format(MstData.LibraryTextData["dt7203"], "ガチャポイント"), world.text("message_text"));
		const string days = "ui_login_bonus_continuity/login_prefab(Clone)/";
		Assert.NotNull(world.find(days + "bonusItem[0]/card(Clone)/stamp"));
		Assert.Null(world.find(days + "bonusItem[1]/card(Clone)/stamp"));
		world.until(() => world.find("tap_screen") != null);
		Assert.NotNull(world.find(days + "bonusItem[1]/card(Clone)/bonus_parent/stampAnimPrefab(Clone)"));
		Assert.Null(world.find(days + "bonusItem[2]/card(Clone)/bonus_parent/stampAnimPrefab(Clone)"));
		world.run("tap tap_screen\nwait 2");
		world.until(() => world.find("tap_screen") != null);
		Assert.Equal(string.Format(MstData.LibraryTextData["dt7204"], "コイン2000枚"), world.text("message_text"));
		world.run("tap tap_screen");
		world.until(() => world.scene == "ui_home" && world.find("ui_login_bonus_continuity") == null);
	}
}
