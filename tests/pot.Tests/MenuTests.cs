/*
 * Drives the home screen's main menu and the shortcut bar's menu as a player past the tutorial.
 * Each test builds a new world, and menu() takes it from the title to ui_menu. openAndBack opens a
 * screen and returns to ui_menu with the common back button, waiting out each change. The
 * migration test reads the shown id and code, starts a second device against the same server, and
 * enters a wrong code before the right one.
 */
using System.Collections.Generic;
using pot;
using UnityEngine;
using Xunit;

// The menu screens of a player past the tutorial: the main menu of the home screen and the menu of
// the shortcut bar, the screens they open and back home; the migration code and its input.
public class MenuTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
	}

	/// <summary>
	/// Title to home to ui_menu, with a second's wait so the menu's controls take taps.
	/// </summary>
	void menu()
	{
		world.home();
		world.run("tap ui_home/menu");
		world.waitFor("ui_menu");
		world.run("wait 1");
	}

	// Opens the screen, then goes back to the menu with the back button.
	void openAndBack(string button, string screen)
	{
		world.run("tap " + button);
		world.waitFor(screen);
		world.run("wait 1\ntap ui_root/m_commonButtons/backButton");
		world.waitFor("ui_menu");
		world.run("wait 1");
	}

	[Fact]
	public void TheMainMenuOpensItsScreensAndBackLeadsThere()
	{
		menu();
		var lines = new System.Collections.Generic.HashSet<string>();
		// Collects the sentences that 50 calls give for the menu, so the check holds whichever one
		// the screen drew.
		for (int i = 0; i < 50; i++)
		{
			lines.Add(MstData.LibraryTelopData.GetTelopData(MstLibraryTelopData.SecenKind.Menu).Sentence);
		}
		Assert.Contains(world.text("telopText"), lines);
		openAndBack("ui_menu/buttons[0]", "ui_menu_news/dialog");
		openAndBack("ui_menu/buttons[2]", "ui_menu_ranking");
		openAndBack("ui_menu/buttons[3]", "ui_menu_property");
		world.run("tap ui_menu/buttons[6]");
		world.waitFor("ui_menu_profile");
		// The profile fills in the player id after it opens, so this waits for a non-empty text.
		world.until(() => world.text("player_id") != "");
		Assert.Equal(Env.PlayerID.ToString(), world.text("player_id"));
		Assert.StartsWith("初級：はじまりの森 森の入口\n", world.text("stage_names"));
	}

	[Fact]
	public void TheNewsShowTheServersNotice()
	{
		menu();
		world.run("tap ui_menu/buttons[0]");
		world.waitFor("ui_menu_news/dialog");
		world.run("wait 1");
		Assert.Equal("現在お知らせはありません。", world.text("ui_menu_news/dialog/textMesh"));
	}

	[Fact]
	public void TheOptionsAreKeptWhenTheScreenIsLeft()
	{
		menu();
		world.run("tap ui_menu/buttons[5]");
		world.waitFor("ui_menu_option");
		// After two taps, buttons[0] shows black and buttons[1] does not.
		world.run("wait 1\ntap ui_menu_option/buttons[1]\ntap ui_menu_option/buttons[3]");
		Assert.True(world.find("ui_menu_option/buttons[0]").GetComponent<OptionButton>().Black);
		Assert.False(world.find("ui_menu_option/buttons[1]").GetComponent<OptionButton>().Black);
		world.run("tap ui_root/m_commonButtons/backButton");
		world.waitFor("ui_menu");
		// Reloading from storage shows that the settings were written when the screen closed: BGM
		// and SE at 0, voice at 1.
		UsrData.loadLocalSettings();
		Assert.Equal(0f, UsrData.LocalSettings.SoundnBgmVolume);
		Assert.Equal(0f, UsrData.LocalSettings.SoundSeVolume);
		Assert.Equal(1f, UsrData.LocalSettings.SoundVoiceVolume);
	}

	[Fact]
	public void TheHelpOpensAsAWebPageAndCloses()
	{
		menu();
		world.run("tap ui_menu/buttons[7]");
		world.waitFor("webviewDialog(Clone)/WebViewObject");
		Assert.Equal("ヘルプ", world.text("webviewDialog(Clone)/textCaption"));
		world.run("tap webviewDialog(Clone)/buttonClose\nwait 2");
		Assert.Null(world.find("webviewDialog(Clone)"));
	}

	[Fact]
	public void TheMenuShowsAMigrationCodeThatMovesThePlayerToAnotherDevice()
	{
		world.home();
		world.run("tap ui_root/m_shortcutBar/items[6]\nwait 2\ntap ui_topmenu_menu/items/buttons[4]");
		world.waitFor("ui_menu_modelchangecode");
		// Waits until the not-published dialog is gone and the code is shown.
		world.until(() => world.find("not_publish_dialog") == null);
		// Three lines: the heading, the id label with the id, and the code label with the code.
		string[] shown = world.text("publish_text").Split('\n');
		Assert.Equal(MstData.LibraryTextData["mn-8"], shown[0]);
		Assert.Equal(MstData.LibraryTextData["dt4801"] + " " + Env.PlayerID, shown[1]);
		string id = shown[1].Split(' ')[1];
		// Skips the code label and the one separator character after it.
		string code = shown[2].Substring(MstData.LibraryTextData["dt4802"].Length + 1);
		world.run("wait 1\ntap btnOK");
		world.until(() => world.scene == "ui_home" && world.find("ui_menu_modelchangecode") == null);

		// New engine, preferences and data folder, so the title runs as a new player with a
		// different id against the same server.
		world.newDevice();
		world.waitFor("ui_title/title/back");
		long mine = Env.PlayerID;
		Assert.NotEqual(id, mine.ToString());
		world.run("wait 1\ntap dataMigrationButton");
		world.waitFor("dataMigrationDailogPrefab(Clone)");
		// A wrong code is refused, and the input opens again.
		world.run("wait 2\ntap usrId_button\ntype " + id + "\ntap code_button\ntype 1\ntap ui_data_migration/dataMigrationDailogPrefab(Clone)/buttons[0]");
		world.waitFor("dataMigrationOkDailogPrefab(Clone)");
		Assert.Equal(MstData.LibraryTextData["dt4901"], world.text("ui_data_migration/dataMigrationOkDailogPrefab(Clone)/value_text"));
		// A refused code leaves this device's player id unchanged.
		Assert.Equal(mine, Env.PlayerID);
		world.run("wait 2\ntap ui_data_migration/dataMigrationOkDailogPrefab(Clone)/buttons[0]");
		world.waitFor("dataMigrationDailogPrefab(Clone)");

		world.run("wait 2\ntap usrId_button\ntype " + id + "\ntap code_button\ntype " + code + "\ntap ui_data_migration/dataMigrationDailogPrefab(Clone)/buttons[0]");
		world.waitFor("dataMigrationOkDailogPrefab(Clone)");
		Assert.Equal(MstData.LibraryTextData["dt5001"], world.text("ui_data_migration/dataMigrationOkDailogPrefab(Clone)/value_text"));
		Assert.Equal(long.Parse(id), Env.PlayerID);
		// On success, the server records this device's identifier on the moved player.
		Assert.Equal(Env.deviceUniqueIdentifier, (string)world.server.players.load(long.Parse(id))["device_id"]);
		world.run("wait 2\ntap ui_data_migration/dataMigrationOkDailogPrefab(Clone)/buttons[0]");
		// The game leaves the title and comes back to it, now loaded as the moved player.
		world.until(() => world.find("ui_title") == null);
		world.waitFor("ui_title/title/back");
		Assert.Equal(long.Parse(id), UsrData.Status.PlayerID);
	}
}
