using System.Linq;
using pot;
using UnityEngine;
using Xunit;

// The home screen of a player past the tutorial and the HUD over it: the header bar, the shortcut
// bar and its top menus, the back key, the day change, the party on its turntable.
public class HomeTests : System.IDisposable
{
	/// <summary>
	/// xUnit builds a new class instance for each Fact, so every test gets its own world, with a
	/// player created on the server and the tutorial marked done.
	/// </summary>
	readonly GameWorld world = new GameWorld(true);

	/// <summary>
	/// Runs before each test, so every test body begins on ui_home with the title already passed.
	/// </summary>
	public HomeTests()
	{
		world.home();
	}

	public void Dispose()
	{
		world.Dispose();
	}

	[Fact]
	public void TheTitleLeadsHomeWithThePlayersValuesInTheHeader()
	{
		Assert.Equal("ui_home", world.scene);
		// The header must match the server's saved record, not the client's copy; the record's
		// JSON nodes are cast to int before comparing.
		var status = (System.Text.Json.Nodes.JsonObject)world.server.players.load(Env.PlayerID)["status"];
		Assert.Equal((int)status["coin"], world.find("labelCoin").GetComponent<headerNum>().value);
		Assert.Equal((int)status["holystone"], world.find("labelStone").GetComponent<headerNum>().value);
		// The gauge holds a fraction, not a count: with stamina 30 of 60 it is 0.5. The cast to
		// float comes first, because integer division would give 0 for any value below the
		// maximum.
		Assert.Equal((float)(int)status["stamina"] / (int)status["staminamax"], world.find("gaugeStamina").GetComponent<BarGage>().value);
	}

	[Fact]
	public void TheBattleMenuLeadsToTheQuestSelection()
	{
		world.run("tap ui_root/m_shortcutBar/items[1]\nwait 2");
		Assert.Equal("ui_topmenu_battle", ui_root.instance.CurrenTopMenu);
		world.run("tap ui_topmenu_battle/items/buttons[0]\nwait 2");
		Assert.Equal("ui_quest_difficulty_select", world.scene);
		// Leaving for another scene must also close the top menu it was opened from.
		Assert.Null(world.find("ui_topmenu_battle"));
	}

	[Fact]
	public void AGrayedMenuEntryTakesNoTap()
	{
		// Multiplayer opens with a map that this player hasn't cleared.
		world.run("tap ui_root/m_shortcutBar/items[1]\nwait 2\ntap ui_topmenu_battle/items/buttons[2]\nwait 2");
		// The tap reached the button, yet the scene is still ui_home and the battle menu is still
		// open.
		Assert.True(world.find("ui_topmenu_battle/items/buttons[2]").GetComponent<Control>().Grayed);
		Assert.Equal("ui_home", world.scene);
		Assert.Equal("ui_topmenu_battle", ui_root.instance.CurrenTopMenu);
	}

	[Fact]
	public void TheShortcutBarLeadsHomeAndToTheSummonAndBackClosesAMenu()
	{
		world.run("tap ui_home/menu");
		world.waitFor("ui_menu");
		world.run("wait 1\ntap ui_root/m_shortcutBar/items[2]\nwait 2");
		Assert.NotNull(world.find("ui_topmenu_puppet"));
		// The back button closes the top menu only; the scene under it stays ui_menu.
		world.run("tap ui_root/m_commonButtons/backButton\nwait 2");
		Assert.Null(world.find("ui_topmenu_puppet"));
		Assert.Equal("ui_menu", world.scene);
		world.run("wait 1\ntap ui_root/m_shortcutBar/items[0]");
		// Both conditions are needed, so the loop does not stop while the menu is still on screen
		// during the change back home.
		world.until(() => world.find("ui_menu") == null && world.find("ui_home") != null);
		world.run("wait 1\ntap ui_root/m_shortcutBar/items[3]\nwait 2");
		Assert.Equal("ui_summon", world.scene);
		Assert.Equal(-1, ui_root.instance.gachaPos);
	}

	[Fact]
	public void TheMenuStartsTheTutorialAgain()
	{
		// Restarting the tutorial resets the local settings and the server's record to step 1, and
		// it moves the game to ui_quest.
		world.run("tap ui_root/m_shortcutBar/items[6]\nwait 2\ntap ui_topmenu_menu/items/buttons[8]\nwait 2");
		Assert.Equal("ui_quest", world.scene);
		Assert.True(UsrData.LocalSettings.isTutorial);
		Assert.Equal(1, UsrData.LocalSettings.TutorialStep);
		Assert.Equal(1, (int)world.server.players.load(Env.PlayerID)["tutorial_step"]);
	}

	[Fact]
	public void TheMenusTermsOpenAsAWebPageWhichTheBackKeyLeavesOpen()
	{
		world.run("tap ui_root/m_shortcutBar/items[6]\nwait 2\ntap ui_topmenu_menu/items/buttons[6]");
		world.waitFor("webviewDialog(Clone)/WebViewObject");
		Assert.Equal("利用規約", world.text("webviewDialog(Clone)/textCaption"));
		// Opening the web page closes the top menu that offered it.
		Assert.Null(ui_root.instance.CurrenTopMenu);
		// With the web page open, Escape does not bring up the quit dialog that it shows on the
		// bare home screen.
		world.run("key escape\nwait 1");
		Assert.Null(world.find("m_dialogNoYes(Clone)"));
		world.run("tap webviewDialog(Clone)/buttonClose\nwait 2");
		Assert.Null(world.find("webviewDialog(Clone)"));
	}

	[Fact]
	public void TheBackKeyAsksBeforeTheGameEnds()
	{
		// buttons[1] declines: no quit is asked and the dialog closes. buttons[0] then confirms.
		world.run("key escape\nwait 2\ntap m_dialogNoYes(Clone)/buttons[1]\nwait 2");
		Assert.False(Application.quitRequested);
		Assert.Null(world.find("m_dialogNoYes(Clone)"));
		world.run("key escape\nwait 2\ntap m_dialogNoYes(Clone)/buttons[0]\nwait 2");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void PauseAndQuitLogWhenTheStaminaIsFullAndResumeAsksTheServersTimeAgain()
	{
		// A quest's three points spent: the stamina is full again 900 seconds later.
		System.DateTime spent = ui_root.instance.GetNowTime();
		Assert.True(UsrData.Status.consumeStamina(3));
		world.run("pause");
		// The log's last line, after its own time stamp.
		System.DateTime full = System.DateTime.Parse(System.IO.File.ReadAllLines(Logger.console.path).Last().Substring(20));
		// One second either side allows for the time that passes between reading the clock here
		// and the pause writing its line.
		Assert.InRange(full, spent.AddSeconds(899), spent.AddSeconds(901));
		// Counts the API log lines that end in a space followed by the given name. The leading
		// space keeps a longer name that merely ends the same way from being counted.
		System.Func<string, int> asked = api => System.IO.File.ReadAllLines(Logger.api.path).Count(l => l.EndsWith(" " + api));
		int times = asked("system/time");
		world.run("resume\nwait 1");
		// Resuming asks the server's time exactly once more.
		Assert.Equal(times + 1, asked("system/time"));
		Assert.Equal(2, asked("[Noah] OnCommit() = OK:" + NoahHandler.action_id));
		// Unity's console: the game's objects are destroyed after the logout, and the handler closes Noah.
		System.IO.TextWriter stdout = System.Console.Out;
		System.IO.StringWriter console = new System.IO.StringWriter();
		// Quit writes to Unity's console, which goes to Console.Out. The finally restores the real
		// writer even if quit throws, so later output is not lost.
		System.Console.SetOut(console);
		try
		{
			world.run("quit");
		}
		finally
		{
			System.Console.SetOut(stdout);
		}
		Assert.Contains("Noah.Close()", console.ToString());
		Assert.Null(Env.SessionID);
		// Quit logs the same full-stamina time that the pause logged.
		Assert.EndsWith(" " + full, System.IO.File.ReadAllLines(Logger.console.path).Last());
	}

	[Fact]
	public void ANewDayReloadsTheDataAndComesBackHome()
	{
		// The game has run since yesterday: the day that it last saw is yesterday's.
		typeof(ui_root).GetField("date", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(ui_root.instance, System.DateTime.Now.AddDays(-1));
		world.waitFor("m_dialogOk(Clone)");
		Assert.Equal(MstData.LibraryTextData["dt1001"], world.text("m_dialogOk(Clone)/textMesh"));
		// Kept so the game's destroyed ui_home can be told apart from the new one. Unity makes a
		// destroyed GameObject compare equal to null, which the wait below relies on.
		GameObject home = world.find("ui_home");
		world.run("wait 1\ntap m_dialogOk(Clone)/buttons[0]");
		world.until(() => home == null && world.find("ui_home") != null);
		world.run("wait 2");
		Assert.NotNull(world.find("ui_root/m_shortcutBar"));
		Assert.Null(world.find("m_dialogOk(Clone)"));
		Assert.Equal("ui_home", world.scene);
	}

	[Fact]
	public void ADragTurnsThePartyWhichSettlesOnAPlace()
	{
		Transform party = world.find("ui_home/party/partyBase").transform;
		Vector3 from = world.find("ui_home/party").GetComponent<BoxCollider2D>().bounds.center;
		// InvariantCulture writes a decimal point whatever the machine's culture is, so the
		// command's coordinates stay readable. The drag goes one unit left from the collider's
		// center.
		world.run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag ui_home/party {0},{1}", from.x - 1, from.y));
		float turned = party.localRotation.eulerAngles.y;
		// Right after the drag, the party is turned off 0 degrees, compared to one decimal place.
		Assert.NotEqual(0f, turned, 1);
		world.run("wait 3");
		// The resting places are 72 degrees apart, five around the circle. A remainder near 72
		// counts as well: 143.8 gives 71.8, which is a float error just short of 144.
		float settled = party.localRotation.eulerAngles.y % 72f;
		Assert.True(settled < 0.5f || settled > 71.5f, "at " + party.localRotation.eulerAngles.y);
	}
}
