using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using pot;
using UnityEngine;
using Xunit;

// The doll screens of a player past the tutorial: the picture book, a doll's status, the party,
// the enhance and its result, the class change, the sale and the full box.
public class DollTests : System.IDisposable
{
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own world, and Dispose ends
	/// it after the test.
	/// </summary>
	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
	}

	JsonObject player
	{
		// Each read loads the record again from the server, so tests read player again after a
		// command instead of keeping an old copy.
		get { return world.server.players.load(Env.PlayerID); }
	}

	// Puts more dolls of these masters into the player's box on the server, then goes through the
	// title home.
	void start(params int[] dolls)
	{
		JsonObject p = player;
		foreach (int mst in dolls)
		{
			// Cloning the first unit keeps its other fields, such as level. Only the ID and master
			// change, so the added dolls differ in nothing else.
			JsonObject unit = (JsonObject)p["units"][0].DeepClone();
			unit["unit_id"] = (long)p["next_unit_id"];
			unit["mst_id"] = mst;
			// The player starts with units 1 to 4, so the tests expect the first added doll to get
			// ID 5 and the next ID 6 (see the sale test's 1, 2, 3, 4).
			p["next_unit_id"] = (long)p["next_unit_id"] + 1;
			p["units"].AsArray().Add(unit);
		}
		world.server.players.save(p);
		world.home();
	}

	// Taps the card of a doll box that shows the unit.
	internal static void tapUnit(GameWorld world, long id)
	{
		unitBoxCard card = null;
		// The loop runs over a copy of the roots and keeps the first card found. With no such
		// card, card stays null and the line after the loop throws.
		foreach (GameObject root in Engine.rootObjects.ToList())
		{
			// Only active cards count, so a box that is hidden cannot be tapped through.
			card = card ?? root.GetComponentsInChildren<unitBoxCard>(false).FirstOrDefault(c => c.UnitData.UnitID == id);
		}
		Vector3 at = card.GetComponent<BoxCollider2D>().bounds.center;
		// The invariant culture writes the coordinates with a dot, so a comma in them always
		// separates x from y.
		world.run(string.Format(CultureInfo.InvariantCulture, "tap {0},{1}\nwait 1", at.x, at.y));
	}

	void tapUnit(long id)
	{
		tapUnit(world, id);
	}

	// The doll menu of the shortcut bar, then one of its entries.
	void dollMenu(int entry)
	{
		// The entries the tests use are 0 party, 1 enhance, 2 class change, 3 sale and 4 doll box,
		// as the scenes they assert show.
		world.run("tap ui_root/m_shortcutBar/items[2]\nwait 2\ntap ui_topmenu_puppet/items/buttons[" + entry + "]\nwait 4");
	}

	[Fact]
	public void TheBookShowsTheDollsMetAndSortsThem()
	{
		start();
		world.run("tap ui_root/m_shortcutBar/items[6]\nwait 2\ntap ui_topmenu_menu/items/buttons[0]\nwait 3");
		Assert.Equal("ui_menu_dolllist", world.scene);
		// The book holds one child for each master in the player's book on the server.
		Assert.Equal(player["book"].AsArray().Count, world.find("itemBase").transform.childCount);

		// The fourth button of the sort dialog picks rarity. The choice is kept in the local
		// settings, and the dialog closes.
		world.run("tap ui_menu_dolllist/sortButton\nwait 1\ntap ui_menu_dolllist/sortDialogPrefab(Clone)/buttons[3]\nwait 1");
		Assert.Equal(SortDialog.eResult.rarity, UsrData.LocalSettings.BookSortMode);
		Assert.Null(world.find("sortDialogPrefab(Clone)"));
	}

	[Fact]
	public void AHeldPartyCardShowsTheDollsStatus()
	{
		start();
		dollMenu(0);
		world.run("hold ui_dollmenu_party/party/card[0]/card\nwait 3");
		Assert.Equal("ui_dollstatus", world.scene);
		Assert.Equal(UsrData.Deck.GetDeck(1).Units[0].MstUnitData.Name, world.text("ui_dollstatus/layout/nameText"));

		world.run("tap ui_root/m_commonButtons/backButton\nwait 3");
		Assert.Equal("ui_dollmenu_party", world.scene);
	}

	[Fact]
	public void APartyPlaceTakesTheDollTappedInTheBox()
	{
		start(31000200);
		dollMenu(0);
		// The starting party costs 24.
		Assert.Equal("24", world.text("ui_dollmenu_party/party/parameters/labelCost"));
		// The fifth place is empty, so tapping it opens the box to fill it.
		world.run("tap ui_dollmenu_party/party/card[4]/card\nwait 3");
		Assert.Equal("ui_party_set", world.scene);

		tapUnit(5);
		world.run("wait 3");
		Assert.Equal("ui_dollmenu_party", world.scene);
		Assert.Equal(5, (long)player["decks"][1]["unit_id"][4]);
		Assert.Equal((24 + MstData.GetUnit(31000200).Cost).ToString(), world.text("ui_dollmenu_party/party/parameters/labelCost"));
		world.run("tap ui_dollmenu_party/party/card[0]/btnRemove\nwait 1");
		// Example: after doll 5 joins, the cost is 24 plus its master's cost. Removing the doll in
		// the first place takes doll 1's cost off again.
		Assert.Equal((24 + MstData.GetUnit(31000200).Cost - UsrData.GetUnit(1).Cost).ToString(), world.text("ui_dollmenu_party/party/parameters/labelCost"));
		Assert.Null(UsrData.Deck.GetDeck(1).Units[0]);
	}

	[Fact]
	public void APartyPickedAllAtOnceGoesToTheServerWithTheChosenParty()
	{
		start(31000200);
		dollMenu(0);
		// In the multiple mode, tapping a doll already in the party takes it out, and the next
		// doll tapped fills that gap. So tapping 2 and then 5 turns 1, 2, 3, 4 and an empty place
		// into 1, 5, 3, 4, 0.
		world.run("tap ui_dollmenu_party/party/multiplebutton\nwait 2");
		tapUnit(2);
		tapUnit(5);
		world.run("tap ui_dollmenu_party/cardSelectDialogPrefab(Clone)/multipleBar/buttons[0]\nwait 2");
		Assert.Null(world.find("cardSelectDialogPrefab(Clone)"));
		Assert.NotNull(world.find("ui_dollmenu_party/party/panelBase"));
		// The party is saved only on leaving the screen. After the right button the chosen party
		// sent is 2, while the picks stay in party 1.
		world.run("tap ui_dollmenu_party/rightButton\nwait 1\ntap ui_root/m_shortcutBar/items[0]\nwait 3");

		Assert.Equal("ui_home", world.scene);
		Assert.Equal(new long[] { 1, 5, 3, 4, 0 }, player["decks"][1]["unit_id"].AsArray().Select(i => (long)i));
		Assert.Equal(2, (int)player["status"]["select_party"]);
	}

	[Fact]
	public void AnEnhanceFeedsTheMaterialsToTheBaseAndShowsItBeforeAndAfter()
	{
		start(31000200, 31000200);
		int coins = (int)player["status"]["coin"];
		enhance(1, 5, 6);
		world.run("wait 2");
		Assert.Equal("ui_enhance_result", world.scene);

		JsonArray units = player["units"].AsArray();
		// Both materials, IDs 5 and 6, leave the box, and only the base remains of the fed dolls.
		Assert.DoesNotContain(units, u => (long)u["unit_id"] >= 5);
		int level = (int)units.First(u => (long)u["unit_id"] == 1)["level"];
		Assert.True(level > 1);
		Assert.True((int)player["status"]["coin"] < coins);
		Assert.Equal("1", world.text("level_before"));
		Assert.Equal(level.ToString(), world.text("level_after"));

		// The second button of the result returns to the enhance screen, which opens its base
		// select again.
		world.run("tap ui_enhance_result/dollResultDialogPrefab(Clone)/buttons[1]\nwait 4");
		Assert.Equal("ui_dollmenu_enhance", world.scene);
		Assert.NotNull(world.find("enhanceBaseSelectDialogPrefab(Clone)"));
	}

	// Picks the base and the materials on the enhance screen and taps its enhance button.
	void enhance(long base_id, params long[] materials)
	{
		dollMenu(1);
		tapUnit(base_id);
		// The first card button opens the material pick. ok_button ends the pick, and
		// enhance_button sends the enhance.
		world.run("wait 3\ntap card_button[0]\nwait 3");
		foreach (long id in materials)
		{
			tapUnit(id);
		}
		world.run("tap ok_button\nwait 3\ntap enhance_button\nwait 2");
	}

	[Fact]
	public void ARareMaterialIsFedOnlyWhenThePlayerSaysYes()
	{
		// Master 25001000 is the SR doll of the sale test, so feeding it brings up the warning.
		start(25001000);
		enhance(1, 5);
		// Answering no closes the warning and keeps all five dolls. The enhance button then asks
		// again, and yes feeds the doll.
		world.run("tap ui_dollmenu_enhance/rareDollWarningPrefab(Clone)/buttons[1]\nwait 2");
		Assert.Null(world.find("rareDollWarningPrefab(Clone)"));
		Assert.Equal(5, player["units"].AsArray().Count);

		world.run("tap enhance_button\nwait 2\ntap ui_dollmenu_enhance/rareDollWarningPrefab(Clone)/buttons[0]\nwait 4");
		Assert.Equal("ui_enhance_result", world.scene);
		Assert.Equal(4, player["units"].AsArray().Count);
	}

	[Fact]
	public void WithTooFewCoinsTheEnhanceSaysSoAndSpendsNothing()
	{
		JsonObject p = player;
		p["status"]["coin"] = 10;
		p["login"]["date"] = System.DateTime.Now.ToString("yyyy-MM-dd");
		world.server.players.save(p);
		start(31000200, 31000200);
		enhance(1, 5, 6);
		// Ten coins are short of the enhance, so the dialog shows this text, and the box keeps all
		// six dolls.
		Assert.Equal(MstData.LibraryTextData["dt1502"], world.text("ui_dollmenu_enhance/noCoinDialogPrefab(Clone)/value_text"));
		world.run("tap ui_dollmenu_enhance/noCoinDialogPrefab(Clone)/buttons[0]\nwait 2");
		Assert.Null(world.find("noCoinDialogPrefab(Clone)"));
		Assert.Equal("ui_dollmenu_enhance", world.scene);
		Assert.Equal(6, player["units"].AsArray().Count);
		Assert.Equal(10, (int)player["status"]["coin"]);
	}

	[Fact]
	public void TheDollBoxPicksABaseAndMaterialsForTheEnhanceAndShowsAHeldDoll()
	{
		start(31000200, 31000200);
		dollMenu(4);
		Assert.Equal("ui_dollbox", world.scene);
		// Holding the first card shows that doll's status. Back returns to the box with its
		// material select still open.
		world.run("hold ui_dollbox/uiMaterialSelect/unitBox/itemBase/unitBoxCard(Clone)\nwait 3");
		Assert.Equal("ui_dollstatus", world.scene);
		world.run("tap ui_root/m_commonButtons/backButton\nwait 3");
		Assert.Equal("ui_dollbox", world.scene);
		Assert.NotNull(world.find("ui_dollbox/uiMaterialSelect"));

		// The first tap of the button stays in the box to pick the materials. The second, with 5
		// and 6 picked, opens the enhance.
		world.run("tap ui_dollbox/uiMaterialSelect/bottons[0]\nwait 3");
		Assert.Equal("ui_dollbox", world.scene);
		tapUnit(5);
		tapUnit(6);
		world.run("tap ui_dollbox/uiMaterialSelect/bottons[0]\nwait 4");
		Assert.Equal("ui_dollmenu_enhance", world.scene);
	}

	[Fact]
	public void AClassChangeSpendsTheMaterialsAndCoinsAndShowsTheChangedDoll()
	{
		start();
		int coins = (int)player["status"]["coin"];
		dollMenu(2);
		// Unit 2 is of master 11000200. The change makes it 12000200, for 1000 coins and every
		// material the player holds.
		tapUnit(2);
		world.run("tap ok_button\nwait 2");
		Assert.Equal("ui_classChange_result", world.scene);
		// After the result has played, the screen moves on by itself to the changed doll's status.
		world.run("wait 8");
		Assert.Equal("ui_dollstatus", world.scene);
		Assert.Equal(MstData.GetUnit(12000200).Name, world.text("ui_dollstatus/layout/nameText"));

		JsonObject p = player;
		Assert.Equal(12000200, (int)p["units"].AsArray().First(u => (long)u["unit_id"] == 2)["mst_id"]);
		Assert.Equal(coins - 1000, (int)p["status"]["coin"]);
		Assert.All(p["cc_materials"].AsArray(), m => Assert.Equal(0, (int)m["num"]));
		Assert.All(UsrData.CcMaterial.Data, m => Assert.Equal(0, m.Num));

		world.run("tap ui_root/m_commonButtons/backButton\nwait 4");
		Assert.Equal("ui_dollmenu_classChange", world.scene);
		Assert.NotNull(world.find("classChangeBaseSelectDialogPrefab(Clone)"));
	}

	[Fact]
	public void WithTooFewMaterialsOrCoinsTheClassChangeSendsNothing()
	{
		JsonObject p = player;
		p["status"]["coin"] = 10;
		p["cc_materials"][0]["num"] = 1;
		p["login"]["date"] = System.DateTime.Now.ToString("yyyy-MM-dd");
		world.server.players.save(p);
		start();
		dollMenu(2);
		tapUnit(2);
		world.run("tap ok_button\nwait 2");
		// With one thread the materials are checked first, so the material dialog comes and the
		// coin dialog doesn't.
		Assert.NotNull(world.find("ui_dollmenu_classChange/material_dialog"));
		Assert.Null(world.find("noCoinDialogPrefab(Clone)"));

		// With the materials (as the client holds them), the coins are short; back picks again.
		UsrData.CcMaterial.Get(CC_Material.thread).Num = 2;
		world.run("tap ui_root/m_commonButtons/backButton\nwait 2");
		tapUnit(2);
		world.run("tap ok_button\nwait 2");
		Assert.Equal(MstData.LibraryTextData["dt1502"], world.text("ui_dollmenu_classChange/noCoinDialogPrefab(Clone)/value_text"));
		world.run("tap ui_dollmenu_classChange/noCoinDialogPrefab(Clone)/buttons[0]\nwait 2");
		Assert.Null(world.find("noCoinDialogPrefab(Clone)"));
		Assert.NotNull(world.find("ui_dollmenu_classChange/material_dialog"));
		Assert.Equal(11000200, (int)player["units"][1]["mst_id"]);
		Assert.Equal(10, (int)player["status"]["coin"]);
	}

	[Fact]
	public void ASaleTakesThePickedDollsOutOfTheBoxForTheirPrices()
	{
		start(31000200, 25001000);
		int coins = (int)player["status"]["coin"];
		dollMenu(3);
		tapUnit(5);
		tapUnit(6);
		// Level 1 dolls: an N one fetches 1 * 100 coins, an SR one 5 * 100.
		Assert.Equal("600", world.text("ui_dollmenu_sale/priceText"));
		world.run("tap ui_dollmenu_sale/uiMaterialSelect/bottons[0]\nwait 2\ntap ui_dollmenu_sale/saleDialogPrefab(Clone)/buttons[0]\nwait 3");

		Assert.Equal(new long[] { 1, 2, 3, 4 }, player["units"].AsArray().Select(u => (long)u["unit_id"]));
		Assert.Equal(coins + 600, (int)player["status"]["coin"]);
		Assert.Equal(coins + 600, world.find("labelCoin").GetComponent<headerNum>().value);
		// Four dolls are left after the sale, and the box shows them without the sold ones.
		Assert.Equal(4, world.find("ui_dollmenu_sale/uiMaterialSelect/unitBoxPrefab(Clone)/itemBase").transform.childCount);
		Assert.Equal("0", world.text("ui_dollmenu_sale/priceText"));
	}

	[Fact]
	public void APartysDollStaysUnpickedAndNoSellsNothing()
	{
		start(31000200);
		int coins = (int)player["status"]["coin"];
		dollMenu(3);
		// Doll 1 is in the party, so the tap leaves it unpicked, and the price is doll 5's 100
		// alone.
		tapUnit(1);
		tapUnit(5);
		Assert.Equal("100", world.text("ui_dollmenu_sale/priceText"));
		// The second button of the sale dialog is no, so the box and the coins stay as they were.
		world.run("tap ui_dollmenu_sale/uiMaterialSelect/bottons[0]\nwait 2\ntap ui_dollmenu_sale/saleDialogPrefab(Clone)/buttons[1]\nwait 3");

		Assert.Null(world.find("saleDialogPrefab(Clone)"));
		Assert.Equal(5, player["units"].AsArray().Count);
		Assert.Equal(coins, (int)player["status"]["coin"]);
	}

	[Fact]
	public void TheSaleAndClassChangeMenusOpenTheirScreensAndBackLeadsHome()
	{
		start();
		dollMenu(3);
		Assert.Equal("ui_dollmenu_sale", world.scene);
		world.run("tap ui_root/m_commonButtons/backButton\nwait 3");
		Assert.Equal("ui_home", world.scene);
		dollMenu(2);
		Assert.NotNull(world.find("ui_dollmenu_classChange"));
		world.run("tap ui_root/m_commonButtons/backButton\nwait 3");
		Assert.Equal("ui_home", world.scene);
	}
}
