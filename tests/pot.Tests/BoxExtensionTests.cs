using pot;
using Xunit;

// The box extension of the shop menu: stones buy room in the doll box; without the stones the
// player is sent to the stone shop, and at the limit home.
public class BoxExtensionTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);
	const string Screen = "ui_box_extension/";

	public void Dispose()
	{
		world.Dispose();
	}

	// Sets the player's stones and box on the server, then opens the box extension from the shop
	// menu.
	void open(int stones, int box)
	{
		var player = world.server.players.load(Env.PlayerID);
		player["status"]["holystone"] = stones;
		player["status"]["puppetmax"] = box;
		world.server.players.save(player);
		world.home();
		world.run("tap ui_root/m_shortcutBar/items[4]\nwait 2\ntap ui_topmenu_shop/items/buttons[1]");
		world.waitFor(Screen + "box_extension_dialog(Clone)");
		world.run("wait 2");
	}

	[Fact]
	public void AStoneBuysFiveMorePlacesAndTheHeaderShowsTheStonesLeft()
	{
		open(5, 50);
		world.run("tap " + Screen + "box_extension_dialog(Clone)/buttons[0]");
		world.waitFor(Screen + "box_extension_ok_dialog(Clone)");
		Assert.Equal(55, (int)world.server.players.load(Env.PlayerID)["status"]["puppetmax"]);
		Assert.Equal(string.Format(MstData.LibraryTextData["dt2703"], 55), world.text(Screen + "box_extension_ok_dialog(Clone)/text_label"));
		world.run("wait 1");
		Assert.Equal(4, world.find("labelStone").GetComponent<headerNum>().value);
		// Once more, then back.
		world.run("wait 1\ntap " + Screen + "box_extension_ok_dialog(Clone)/buttons[0]");
		world.waitFor(Screen + "box_extension_dialog(Clone)");
		world.run("wait 2\ntap " + Screen + "box_extension_dialog(Clone)/buttons[1]");
		world.until(() => world.scene == "ui_home" && world.find("ui_box_extension") == null);
	}

	[Fact]
	public void WithoutStonesTheStoneShopIsOfferedAndAtTheLimitHome()
	{
		open(0, 50);
		world.run("tap " + Screen + "box_extension_dialog(Clone)/buttons[0]");
		world.waitFor(Screen + "no_soul_dialog(Clone)");
		world.run("wait 2\ntap " + Screen + "no_soul_dialog(Clone)/buttons[0]");
		world.until(() => world.scene == "ui_shop_purchase_2");
		Assert.Equal(50, (int)world.server.players.load(Env.PlayerID)["status"]["puppetmax"]);
	}

	[Fact]
	public void AFullBoxCantGrowAndLeadsHome()
	{
		open(5, 200);
		world.run("tap " + Screen + "box_extension_dialog(Clone)/buttons[0]");
		world.waitFor(Screen + "mode_dialog_prefab(Clone)");
		world.run("wait 2\ntap " + Screen + "mode_dialog_prefab(Clone)/buttons[0]");
		world.until(() => world.scene == "ui_home" && world.find("ui_box_extension") == null);
		Assert.Equal(5, (int)world.server.players.load(Env.PlayerID)["status"]["holystone"]);
	}
}
