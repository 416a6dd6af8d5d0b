using pot;
using Xunit;

// Lobi is not available: the menu offers no Lobi entry (ui_root.lobiActive stays off), so the
// test opens the Lobi screen from home as the menu would.
public class LobiTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
	}

	[Fact]
	public void TheLobiScreenTellsThatRecordingIsNotAvailable()
	{
		world.waitFor("ui_title/title/back");
		world.run("wait 1\ntap back");
		world.waitFor("ui_home");
		ui_root.instance.fadeToEnd("ui_lobi");
		world.waitFor("m_dialogOk(Clone)");
		Assert.StartsWith("誠に申し訳ありませんが", world.text("m_dialogOk(Clone)/textMesh"));
		Assert.Null(world.find("ui_lobi/chkRecording"));
		world.run("tap m_dialogOk(Clone)/buttons[0]\nwait 2\ntap ui_lobi/btnOpenLobi\nwait 1");
		Assert.Null(world.find("m_dialogOk(Clone)"));
		Assert.False(LobiService.LobiRecEnabled);
	}
}
