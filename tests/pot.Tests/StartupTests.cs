using System.Collections.Generic;
using System.IO;
using pot;
using UnityEngine;
using Xunit;

// The start-up's data path, as ui_root runs it against the server: the access domain, the contents
// check, the download, the install with Calrivio.Zip, the master load, and the player's creation
// and sign-in.
public class StartupTests : System.IDisposable
{
	readonly ServerWorld world = new ServerWorld();

	public void Dispose()
	{
		world.Dispose();
	}

	int check()
	{
		// -2 stays only if the callback never runs, so it cannot be mistaken for the 1, 0 or -1
		// the tests expect.
		int result = -2;
		world.run(MstData.loadAndCheckContents(r => result = r));
		return result;
	}

	[Fact]
	public void InstallsTheContentsLoadsTheMasterDataAndSignsIn()
	{
		world.run(MstData.loadAccessDomain());
		Assert.True(MstData.IsUrlready);
		Assert.StartsWith(world.server.ApiUrl.Replace("/api", ""), Env.wevBaseUrl);

		Assert.Equal(1, check());
		string zip = null;
		ApiService.contentsDownload(MstData.contentsInfo, (status, result, usr_data) => {
			// Status 3 carries the finished zip's path; other statuses are ignored, and until
			// keeps running frames until the path arrives.
			if (status == 3) zip = (string)result;
		});
		world.until(() => zip != null);
		Assert.Equal(MstData.contentsInfo.Length, (int)new FileInfo(zip).Length);
		world.run(Calrivio.Zip.Extract(zip, Env.StoragePath, null));
		// The same check now returns 0, where before the install it returned 1.
		Assert.Equal(0, check());

		MstData.LoadWaitProc = false;
		world.run(MstData.loadAllResource());
		Assert.True(MstData.IsAllReady);
		Assert.Equal(MstData.contentsInfo.VersionString, MstData.LibraryAsset.VersionString);
		Assert.NotNull(MstData.GetUnit(33000400));

		Dictionary<string, object> created = call("player/create", new Dictionary<string, object> { { "device_id", Env.deviceUniqueIdentifier } });
		Env.PlayerID = JsonValue.get<long>(created["player"] as Dictionary<string, object>, "player_id", 0);
		Env.SessionID = JsonValue.get<string>(created, "session_id", null);
		Assert.NotEqual(0, Env.PlayerID);
		Dictionary<string, object> login = call("player/login", null);
		// Sign-in issues a new session id, so SessionID is replaced before logout; the first
		// logout then returns 1 and a second one 0.
		Assert.NotEqual(created["session_id"], login["session_id"]);
		Env.SessionID = (string)login["session_id"];
		Assert.Equal(1, status("player/logout"));
		Assert.Equal(0, status("player/logout"));
	}

	Dictionary<string, object> call(string api, Dictionary<string, object> fields)
	{
		Dictionary<string, object> data = null;
		world.run(ApiService.callRoutine(api, fields, (status, result, usr_data) => {
			// Any status other than 1 fails the test inside the callback.
			Assert.Equal(1, status);
			data = (Dictionary<string, object>)result;
		}, null));
		return data;
	}

	int status(string api)
	{
		int got = -2;
		world.run(ApiService.callRoutine(api, null, (status, result, usr_data) => got = status, null));
		return got;
	}

	[Fact]
	public void ContentsCheckFailsWithoutTheServer()
	{
		world.server.Dispose();
		Assert.Equal(-1, check());
	}

	[Fact]
	public void WithoutTheServerTheStartUpAsksAgainAndGoesOnToTheTitleOnceItIsUp()
	{
		using (GameWorld game = new GameWorld())
		{
			// The port is kept so the server started below answers at the URL the game already
			// holds.
			int port = new System.Uri(game.server.ApiUrl).Port;
			game.server.Dispose();
			game.run("wait 3");
			Assert.False(MstData.IsUrlready);
			// No call is under way as the server starts: a connection then can break HttpListener.Start.
			game.until(() => !ApiService.isBusy);
			using (new PotServer.Server(port, Path.Combine(ServerWorld.RepoRoot, "stubs/server/data"), Path.Combine(game.dir, "server")))
			{
				game.waitFor("ui_title/title/back");
			}
		}
	}
}
