/*
 * Each test edits the player's status straight in the server's store, walks through home to the
 * summon screen with scripted taps, and asserts both the screen and the record the server saved.
 * The player property reloads from the server on every read, so the asserts see what the summon
 * calls wrote. The asserts also fix the default status: 5 stones and 4 units.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using pot;
using Xunit;

// The summon of a player past the tutorial: its banners, paid in stones, tickets or gacha points,
// one at a time or ten at once, its result, the shortfalls that lead to the stone shop, the full
// doll box; and the stone shop, where billing stays unpaid.
public class SummonTests : IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
	}

	JsonObject player
	{
		// Reloads on each read, so no copy goes stale after the game's calls.
		get { return world.server.players.load(Env.PlayerID); }
	}

	// Sets the player's status on the server, then goes through the title home and to the summon.
	void summon(Action<JsonObject> status)
	{
		JsonObject p = player;
		// The changes go into the status object inside p, so the save below keeps them, and they
		// are saved before home() so the game loads them.
		status((JsonObject)p["status"]);
		world.server.players.save(p);
		world.home();
		// Shortcut item 3 leads to the summon; the wait lets the scene change end before the
		// assert.
		world.run("tap ui_root/m_shortcutBar/items[3]\nwait 4");
		Assert.Equal("ui_summon", world.scene);
	}

	[Fact]
	public void AnEventSummonSpendsTheStonesAndShowsTheDoll()
	{
		summon(s => { });
		world.run("tap ui_summon/playButtonUp\nwait 2");
		Assert.StartsWith("聖魂石を5個使用して", world.text("ui_summon/dialogPrefab(Clone)/Summon_text"));
		world.run("tap ui_summon/dialogPrefab(Clone)/buttons[1]\nwait 8");

		Assert.Equal("ui_summon_set", world.scene);
		Assert.Equal(1, world.find("resultRoot").transform.childCount);
		// One draw at 5 stones from the default status: the stones go from 5 to 0 and the units
		// from 4 to 5.
		Assert.Equal(5, player["units"].AsArray().Count);
		Assert.Equal(0, (int)player["status"]["holystone"]);
		world.run("tap ui_root/m_commonButtons/backButton\nwait 4");
		Assert.Equal("ui_summon", world.scene);
	}

	[Fact]
	public void TenAtOnceDrawsAsManyAsThePlayerCanPay()
	{
		// 52 stones pay for ten draws at 5 each, 50 in all, leaving 2; the units go from 4 to 14.
		summon(s => s["holystone"] = 52);
		world.run("tap ui_summon/playButtonDown\nwait 2");
		Assert.StartsWith("聖魂石を50個使用して", world.text("ui_summon/dialogPrefab(Clone)/Summon_text"));
		world.run("tap ui_summon/dialogPrefab(Clone)/buttons[1]");
		// The result root fills only after the draws arrive, so this waits for it rather than for
		// a fixed time.
		world.until(() => world.find("resultRoot") != null && world.find("resultRoot").transform.childCount > 0);
		Assert.Equal(10, world.find("resultRoot").transform.childCount);
		Assert.Equal(14, player["units"].AsArray().Count);
		Assert.Equal(2, (int)player["status"]["holystone"]);
	}

	[Fact]
	public void ARareSummonTakesATicketBeforeStones()
	{
		summon(s => s["rareticket"] = 1);
		world.run("tap ui_summon/rareButton\nwait 2\ntap ui_summon/playButtonUp\nwait 2");
		Assert.StartsWith("ガチャチケットを1枚使用して", world.text("ui_summon/dialogPrefab(Clone)/Summon_text"));
		world.run("tap ui_summon/dialogPrefab(Clone)/buttons[1]\nwait 8");

		Assert.Equal(0, (int)player["status"]["rareticket"]);
		// The ticket pays instead of stones, so the default 5 stones stay.
		Assert.Equal(5, (int)player["status"]["holystone"]);
		Assert.Equal(5, player["units"].AsArray().Count);
	}

	[Fact]
	public void WithoutGachaPointsOrStonesTheSummonOffersTheShopWhichCannotSell()
	{
		// With 0 stones the normal banner runs short of gacha points first; the event banner then
		// offers the stone shop.
		summon(s => s["holystone"] = 0);
		world.run("tap ui_summon/normalButton\nwait 2\ntap ui_summon/playButtonUp\nwait 2");
		Assert.Contains("所持 0ガチャポイント", world.text("ui_summon/impossibleDialogPrefab(Clone)/Summon_text"));
		world.run("tap ui_summon/impossibleDialogPrefab(Clone)/buttons[0]\nwait 2");
		Assert.Null(world.find("impossibleDialogPrefab(Clone)"));

		world.run("tap ui_summon/eventButton\nwait 2\ntap ui_summon/playButtonUp\nwait 2");
		world.run("tap ui_summon/stoneImpossibleDialogPrefab(Clone)/buttons[1]\nwait 4");
		Assert.Equal("ui_shop_purchase_2", world.scene);
		Assert.Equal("¥120", world.text("ui_shop_purchase/plateRoot/shopBuyPlatePrefab(Clone)/price"));
		world.run("tap ui_shop_purchase/plateRoot/shopBuyPlatePrefab(Clone)/button\nwait 2");
		// Billing is never paid here, so the purchase ends on this dialog and the stones stay at
		// 0.
		Assert.Equal("購入できませんでした。", world.text("m_dialogOk(Clone)/textMesh"));
		world.run("tap m_dialogOk(Clone)/buttons[0]\nwait 2\ntap ui_root/m_commonButtons/backButton\nwait 4");

		Assert.Equal("ui_summon", world.scene);
		Assert.Null(world.find("ui_shop_purchase"));
		Assert.Equal(0, (int)player["status"]["holystone"]);
	}

	[Fact]
	public void AFullBoxSendsThePlayerToTheDollBox()
	{
		// A limit of 4 equals the 4 units already held, so the summon screen opens the surplus
		// dialog on arrival.
		summon(s => s["puppetmax"] = 4);
		Assert.Equal(MstData.LibraryTextData["dt2302"], world.text("ui_summon/dialog_prefab(Clone)/Doll_Surplus_text"));
		world.run("tap ui_summon/dialog_prefab(Clone)/buttons[1]\nwait 4");
		Assert.Equal("ui_dollbox", world.scene);
	}
}
