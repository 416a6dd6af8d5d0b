/*
 * Checks how ApiService.response sorts a finished request against a server world that each test
 * creates and disposes. It covers three cases: an HTTP error, a reply that is not JSON, and a
 * refused call, which is also tried through callRoutine.
 */
using pot;
using UnityEngine;
using Xunit;

// ApiService.response: what a call makes of the server's answer.
public class ApiServiceTests : System.IDisposable
{
	readonly ServerWorld world = new ServerWorld();

	public void Dispose()
	{
		world.Dispose();
	}

	ServerResult answer(WWW www, bool usable)
	{
		world.until(() => www.isDone);
		ServerResult result;
		Assert.Equal(usable, ApiService.response(www, out result));
		return result;
	}

	[Fact]
	public void AnHttpErrorGivesItsCode()
	{
		ServerResult result = answer(new WWW(world.server.ApiUrl + "/contents/none.zip"), false);
		Assert.Equal(404, result.response_code);
		Assert.StartsWith("404", result.error);
	}

	[Fact]
	public void AReplyThatIsNoJsonGivesItsText()
	{
		// Contents are loaded first so that contentsInfo.Name names a file the server serves with
		// status 200 but which cannot be read as JSON.
		world.run(MstData.loadAndCheckContents(r => { }));
		ServerResult result = answer(new WWW(world.server.ApiUrl + "/contents/" + MstData.contentsInfo.Name), false);
		Assert.Equal(200, result.response_code);
		Assert.StartsWith("PK", result.error);
	}

	[Fact]
	public void ARefusedCallIsAnsweredWithItsStatus()
	{
		WWWForm form = new WWWForm();
		form.AddField("hash", "wrong");
		form.AddField("timestamp", ApiService.unixTimestamp().ToString());
		ServerResult result = answer(new WWW(world.server.ApiUrl + "/player/login", form), true);
		Assert.Equal(0, result.Status);
		Assert.Equal(PotServer.Errors.BadHash, result.ErrorCode);

		// -2 marks that the callback has not run; with null arguments the login is refused with
		// NoPlayer, after which isBusy must be cleared.
		int status = -2;
		object refused = null;
		world.run(ApiService.callRoutine("player/login", null, (s, r, u) => { status = s; refused = r; }, null));
		Assert.Equal(0, status);
		Assert.Equal(PotServer.Errors.NoPlayer, ((ServerResult)refused).ErrorCode);
		Assert.False(ApiService.isBusy);
	}
}
