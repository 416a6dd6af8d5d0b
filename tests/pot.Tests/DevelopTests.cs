/*
 * Drives the game from the title to the debug menu in the constructor, so every test starts there.
 * Each test then works the developer or Lobi screens and checks Env, Logger, PlayerPrefs or the
 * player stored on the server. Dispose resets devOffline and the API log console, which one test
 * changes, before the world is disposed.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using pot;
using UnityEngine;
using Xunit;

// The developer screens: six taps on the menu's hidden entry open the debug menu, which leads to
// the developer settings and the Lobi settings.
public class DevelopTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public DevelopTests()
	{
		world.waitFor("ui_title/title/back");
		world.run("wait 1\ntap back");
		world.waitFor("ui_home/menu");
		world.run("wait 1\ntap ui_home/menu\nwait 3");
		for (int i = 0; i < 6; i++)
		{
			world.run("tap ui_menu/buttons[8]");
		}
		world.waitFor("debug_menu/buttons[0]");
		world.run("wait 2");
	}

	public void Dispose()
	{
		// Env and Logger are reached through their types, so flags set here outlive the world and
		// are reset before the next test.
		Env.devOffline = false;
		Logger.api.enableConsole = true;
		world.Dispose();
	}

	void develop()
	{
		world.run("tap debug_menu/buttons[0]");
		world.waitFor("develop_menu/back");
		world.run("wait 2");
	}

	[Fact]
	public void TheSettingsShowTheAccountAndSwitchToAnother()
	{
		long me = Env.PlayerID;
		long time = System.DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		// A second player is created by posting straight to the server, signed by hashing the
		// timestamp with PotServer.Server.hash; its id is read from data.player.player_id of the
		// JSON reply.
		var form = new Dictionary<string, string> { { "hash", PotServer.Server.hash(time.ToString()) }, { "timestamp", time.ToString() }, { "player_id", "0" }, { "device_id", "other" }, { "name", "other" } };
		string reply = new System.Net.Http.HttpClient().PostAsync(world.server.ApiUrl + "/player/create", new System.Net.Http.FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
		long other = (long)JsonNode.Parse(reply)["data"]["player"]["player_id"];

		develop();
		Assert.Equal(me.ToString(), world.find("develop_menu/inputAcount").GetComponent<UnityEngine.UI.InputField>().text);
		Assert.True(world.find("develop_menu/devTutorialOff").GetComponent<UnityEngine.UI.Toggle>().isOn);
		world.run("tap develop_menu/devOffline\ntap develop_menu/logApi\ntap develop_menu/logApi");
		Assert.True(Env.devOffline);
		Assert.False(Logger.api.enableConsole);

		// After the commit the game goes back to the title; UsrData.IsReady is awaited so that
		// Status already holds the new player before the ids are compared.
		world.run("tap develop_menu/inputAcount\ntype " + other + "\ntap develop_menu/changeAcount");
		world.waitFor("ui_title/title/back");
		world.until(() => UsrData.IsReady);
		Assert.Equal(other, Env.PlayerID);
		Assert.Equal(other, UsrData.Status.PlayerID);
		Assert.Equal(other.ToString(), PlayerPrefs.GetString("player_id"));
	}

	[Fact]
	public void AnEndpointIsTakenOnlyWhereAServerOfTheGameAnswers()
	{
		string first = Env.contentsUrl;
		using (PotServer.Server second = new PotServer.Server(ServerWorld.freePort(), System.IO.Path.Combine(ServerWorld.RepoRoot, "stubs/server/data"), System.IO.Path.Combine(world.dir, "second")))
		{
			develop();
			// This port comes from freePort and has no server behind it, so the endpoint is not
			// taken: contentsUrl and the scene stay as they were.
			world.run("tap develop_menu/inputAPIEndpoint\ntype http://127.0.0.1:" + ServerWorld.freePort() + "/pot/api\ntap develop_menu/apiEndpointCommit\nwait 2");
			Assert.Equal(first, Env.contentsUrl);
			Assert.Equal("develop_menu", world.scene);

			// The player is not on the second server: its login fails, and the retry signs up there.
			world.run("tap develop_menu/inputAPIEndpoint\ntype " + second.ApiUrl + "\ntap develop_menu/apiEndpointCommit");
			world.waitFor("m_dialogOk(Clone)");
			world.run("wait 1\ntap m_dialogOk(Clone)/buttons[0]");
			world.waitFor("ui_title/title/back");
			// The accepted endpoint is stored in PlayerPrefs under host.
			Assert.Equal(second.ApiUrl, PlayerPrefs.GetString("host"));
			Assert.NotNull(second.players.load(Env.PlayerID));
		}
	}

	[Fact]
	public void TheTutorialResetStartsItAgainFromTheTitle()
	{
		develop();
		world.run("tap develop_menu/resetTutorial");
		world.waitFor("ui_title/title/back");
		// The reset touches both sides: the local tutorial flag and the server's tutorial_step,
		// which is why tapping the title then opens the agreement dialog.
		Assert.True(UsrData.LocalSettings.isTutorial);
		Assert.Equal(0, (int)world.server.players.load(Env.PlayerID)["tutorial_step"]);
		world.run("wait 1\ntap back\nwait 2");
		Assert.NotNull(world.find("agrementDlgPrefab(Clone)"));
	}

	[Fact]
	public void ANewAccountIsANewPlayer()
	{
		long me = Env.PlayerID;
		develop();
		world.run("tap develop_menu/newAcount");
		world.waitFor("ui_title/title/back");
		// A zero PlayerID is waited out, so the comparison is made only once the new account has
		// an id.
		world.until(() => Env.PlayerID != 0);
		Assert.NotEqual(me, Env.PlayerID);
		Assert.NotNull(world.server.players.load(Env.PlayerID));
	}

	[Fact]
	public void TheLobiSettingsStayOffAndKeepTheSignUpName()
	{
		world.run("tap debug_menu/buttons[1]");
		world.waitFor("develop_lobi/back");
		world.run("wait 2\ntap develop_lobi/toggleEnableLobi\ntap develop_lobi/inputSignupName\ntype pp\ntap develop_lobi/signUp");
		// Lobi recording stays disabled after its toggle is tapped, while the typed sign-up name
		// is kept in PlayerPrefs under lobi-account.
		Assert.False(LobiService.LobiRecEnabled);
		Assert.Equal("pp", PlayerPrefs.GetString("lobi-account"));
		world.run("tap develop_lobi/back\nwait 3");
		Assert.Equal("debug_menu", world.scene);
	}
}
