/*
 * Tests the mailbox against the server's saved player record. The constructor appends a second
 * mail to the record, saves it, goes home and opens the mailbox, so each test starts with two
 * rows. Rows are tapped at their control's collider center, found by child index. The status and
 * mails properties reload the record on each read, so every check sees the server's latest state.
 */
using System.Globalization;
using System.Text.Json.Nodes;
using pot;
using UnityEngine;
using Xunit;

// The mailbox of the home screen: a mail is received (its gift given) when it is opened, the rest
// all at once; a protected mail outlives deleting all, and a read mail can be deleted.
public class MailTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);
	const string Box = "ui_mail_receiving/";

	public MailTests()
	{
		// A second, older mail beside the welcome mail (5 stones): 1000 coins.
		JsonObject player = world.server.players.load(Env.PlayerID);
		// Written straight into the server's record before the client loads it. next_mail_id moves
		// past the added id 2.
		player["mails"].AsArray().Add(new JsonObject {
			["mail_id"] = 2, ["sender_name"] = "運営", ["sender_chara_id"] = 0, ["subject"] = "おわび", ["sentence"] = "",
			["transmit_date"] = "2020-01-01 00:00:00", ["read"] = false, ["protect"] = false,
			["item"] = new JsonObject { ["item_kind"] = 8, ["amount"] = 1000 },
		});
		player["next_mail_id"] = 3;
		world.server.players.save(player);

		world.home();
		world.run("tap ui_home/present");
		// Waits until at least one row is built before the test body runs.
		world.waitFor(Box + "mailList/MailPrefab(Clone)");
		world.run("wait 1");
	}

	public void Dispose()
	{
		world.Dispose();
	}

	/// <summary>
	/// Reloaded on each read, so a check made after a tap sees the server's values from after that
	/// tap.
	/// </summary>
	JsonObject status
	{
		get { return world.server.players.load(Env.PlayerID)["status"].AsObject(); }
	}

	JsonArray mails
	{
		get { return world.server.players.load(Env.PlayerID)["mails"].AsArray(); }
	}

	// Taps a control of the mail row at index (newest first).
	void tapRow(int index, string control)
	{
		// Rows are the list's children in shown order. The tap goes by screen coordinates, because
		// the rows share one name.
		Transform row = world.find(Box + "mailList").transform.GetChild(index);
		Vector3 at = row.Find(control).GetComponent<BoxCollider2D>().bounds.center;
		world.run(string.Format(CultureInfo.InvariantCulture, "tap {0},{1}\nwait 2", at.x, at.y));
	}

	[Fact]
	public void AnOpenedMailGivesItsGiftAndReceiveAllTakesTheRest()
	{
		int stones = (int)status["holystone"];
		int coins = (int)status["coin"];
		tapRow(0, "receivingButton");
		Assert.Equal("ようこそ", world.text(Box + "mailTextDialogPrefab(Clone)/subject"));
		// Opening the mail gives its 5 stones on the server, and the header shows them too.
		Assert.Equal(stones + 5, (int)status["holystone"]);
		Assert.Equal(stones + 5, world.find("labelStone").GetComponent<headerNum>().value);
		world.run("tap " + Box + "mailTextDialogPrefab(Clone)/buttons[0]\nwait 2");
		Assert.Null(world.find(Box + "mailTextDialogPrefab(Clone)"));

		world.run("tap buttonRecept\nwait 2");
		Assert.Equal(coins + 1000, (int)status["coin"]);
		// dt1204 is filled in with 1, the one mail left. The second receive-all finds nothing left
		// and shows dt1202 instead.
		Assert.Equal(string.Format(MstData.LibraryTextData["dt1204"], 1), world.text(Box + "mailAllReciptDialogPrefab(Clone)/text_label"));
		world.run("tap " + Box + "mailAllReciptDialogPrefab(Clone)/buttons[0]\nwait 2\ntap buttonRecept\nwait 2");
		Assert.Equal(MstData.LibraryTextData["dt1202"], world.text(Box + "mailAllReciptDialogPrefab(Clone)/text_label"));
	}

	[Fact]
	public void AProtectedMailOutlivesDeletingAllAndAReadOneIsDeleted()
	{
		tapRow(0, "receivingButton");
		// buttons[2] of the open mail asks to protect it, and buttons[0] confirms.
		world.run("tap " + Box + "mailTextDialogPrefab(Clone)/buttons[2]\nwait 2\ntap " + Box + "mailProtectDialogPrefab(Clone)/buttons[0]\nwait 2");
		Assert.True((bool)mails[0]["protect"]);

		tapRow(1, "receivingButton");
		world.run("tap " + Box + "mailTextDialogPrefab(Clone)/buttons[1]\nwait 2");
		// buttons[1] of the delete dialog cancels: the mail stays open and undeleted.
		world.run("tap " + Box + "mailDeleteDialogPrefab(Clone)/buttons[1]\nwait 2");
		Assert.NotNull(world.find(Box + "mailTextDialogPrefab(Clone)"));
		world.run("tap " + Box + "mailTextDialogPrefab(Clone)/buttons[1]\nwait 2");
		world.run("tap " + Box + "mailDeleteDialogPrefab(Clone)/buttons[0]\nwait 2");
		// Confirming deletes the read mail, both on the server and in the list.
		Assert.Single(mails);
		Assert.Equal(1, world.find(Box + "mailList").transform.childCount);

		// Deleting all spares the protected mail, which stays the single one left.
		world.run("tap buttonRemove\nwait 2\ntap " + Box + "mailAllDeleteDialogPrefab(Clone)/buttons[0]\nwait 2");
		Assert.Single(mails);
		Assert.NotNull(world.find(Box + "mailList/MailPrefab(Clone)"));
	}
}
