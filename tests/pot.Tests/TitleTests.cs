using pot;
using Xunit;

// From scene 0 through the start-up, the logo and the opening text to the title, and the terms
// that a new player agrees to before the tutorial.
public class TitleTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld();

	public void Dispose()
	{
		world.Dispose();
	}

	[Fact]
	public void ANewPlayerReachesTheTitleAndAgreesToTheTerms()
	{
		world.waitFor("ui_title/title/back");
		world.until(() => world.text("versionText") != "");
		Assert.NotEqual(0, Env.PlayerID);
		Assert.StartsWith("ver." + Env.BundleVersionString, world.text("versionText"));

		world.run("tap back\nwait 2");
		world.waitFor("agrementDlgPrefab(Clone)");
		world.run("tap buttons[1]\nwait 2");
		Assert.Equal(0, UsrData.LocalSettings.TutorialStep);
		world.waitFor("agrementDlgPrefab(Clone)");
		world.run("tap buttons[0]\nwait 2");
		Assert.Equal(1, UsrData.LocalSettings.TutorialStep);
		Assert.Equal(1, (int)world.server.players.load(Env.PlayerID)["tutorial_step"]);
	}
}
