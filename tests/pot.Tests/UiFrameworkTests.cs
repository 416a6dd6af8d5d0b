/*
 * The tests drive the framework with the same GameWorld script of taps, drags and waits the screen
 * tests use, giving raw points in world coordinates through point. The button test presses beside
 * a collider and drags off it, then switches the TextButton's enabled flag. The scroll test adds
 * mails on the server so the list outgrows its pane, drags both ways, and compares the client's
 * lowest bound with the pane's. The sort dialog is built by hand from a bare prefab, and the step
 * screen records the order in which SceneBase calls its steps.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

// The UI framework under the screens: a button fires only for a touch that presses and lifts on
// its collider, and not when disabled; a scroll pane keeps its client within the content; a sort
// dialog ends with the order chosen; a screen runs its steps in order and takes over from the one
// before.
public class UiFrameworkTests : System.IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public void Dispose()
	{
		world.Dispose();
	}

	static string point(Vector3 at)
	{
		// The invariant culture keeps the decimal point a dot, so a locale with a decimal comma
		// cannot add commas to the "x,y" pair.
		return string.Format(CultureInfo.InvariantCulture, "{0},{1}", at.x, at.y);
	}

	[Fact]
	public void AButtonFiresOnlyForATouchThatPressesAndLiftsOnItsColliderAndNotWhenDisabled()
	{
		world.home();
		world.run("tap ui_home/menu");
		world.waitFor("ui_menu");
		world.run("wait 1");
		GameObject news = world.find("ui_menu/buttons[0]");
		Bounds box = news.GetComponent<BoxCollider2D>().bounds;
		// A quarter unit past the right edge lies outside the collider, so neither the tap there
		// nor the drag from the button to there both presses and lifts on the button.
		Vector3 beside = box.center + new Vector3(box.size.x / 2 + 0.25f, 0, 0);
		world.run("tap " + point(beside) + "\nwait 2\ndrag ui_menu/buttons[0] " + point(beside) + "\nwait 2");
		Assert.Equal("ui_menu", world.scene);

		// While disabled, a tap on the button leaves the menu in place; enabled again, the same
		// tap opens the news.
		news.GetComponent<TextButton>().enabled = false;
		world.run("tap ui_menu/buttons[0]\nwait 2");
		Assert.Equal("ui_menu", world.scene);
		news.GetComponent<TextButton>().enabled = true;
		world.run("tap ui_menu/buttons[0]\nwait 2");
		Assert.Equal("ui_menu_news", world.scene);
	}

	[Fact]
	public void AScrollPaneMovesItsClientNoFartherThanTheContentReaches()
	{
		// Three mails more than the window shows.
		var player = world.server.players.load(pot.Env.PlayerID);
		// Three more mails, ids 2 to 4, are saved before home() so the mail list loads them from
		// the server.
		for (int i = 2; i <= 4; i++)
		{
			player["mails"].AsArray().Add(new System.Text.Json.Nodes.JsonObject {
				["mail_id"] = i, ["sender_name"] = "", ["sender_chara_id"] = 0, ["subject"] = "", ["sentence"] = "",
				["transmit_date"] = "2020-01-0" + i + " 00:00:00", ["read"] = false, ["protect"] = false, ["item"] = null,
			});
		}
		world.server.players.save(player);
		world.home();
		world.run("tap ui_home/present");
		world.waitFor("ui_mail_receiving/mailList/MailPrefab(Clone)");
		world.run("wait 1");
		ScrollPane pane = world.find("ui_mail_receiving/scroll_pane").GetComponent<ScrollPane>();
		Vector3 origin = pane.client.localPosition;
		Vector3 at = pane.GetComponent<BoxCollider2D>().bounds.center;
		// A drag downward from the start can't move the client past the top of its content, so it
		// stays at its origin.
		world.run("drag ui_mail_receiving/scroll_pane " + point(at - new Vector3(0, 50, 0)));
		Assert.Equal(origin, pane.client.localPosition);

		// A drag 500 units upward goes past the content's end, so the client should stop where its
		// lowest collider or renderer meets the pane's bottom edge, checked to 3 decimals.
		world.run("drag ui_mail_receiving/scroll_pane " + point(at + new Vector3(0, 500, 0)));
		// Starting at float.MaxValue lets the first bound replace it; passing false leaves
		// inactive children out.
		float bottom = float.MaxValue;
		foreach (Collider2D c in pane.client.GetComponentsInChildren<Collider2D>(false))
		{
			bottom = Mathf.Min(bottom, c.bounds.min.y);
		}
		foreach (Renderer r in pane.client.GetComponentsInChildren<Renderer>(false))
		{
			bottom = Mathf.Min(bottom, r.bounds.min.y);
		}
		Assert.True(pane.client.localPosition.y > origin.y);
		Assert.Equal(pane.GetComponent<BoxCollider2D>().bounds.min.y, bottom, 3);
	}

	[Fact]
	public void ASortDialogEndsWithTheOrderChosenOrTheOneItOpenedWith()
	{
		GameObject prefab = new GameObject("sortDialog");
		prefab.AddComponent<SortDialog>();
		TextButton[] buttons = new TextButton[3];
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i] = new GameObject("buttons[" + i + "]").AddComponent<TextButton>();
			buttons[i].transform.parent = prefab.transform;
		}
		// The private buttons field is filled by reflection, in the same order as the children
		// that GetChild reads below.
		typeof(SortDialog).GetField("buttons", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(prefab.GetComponent<SortDialog>(), buttons);

		// Two dialogs from one prefab, both opened with level as the current order.
		SortDialog chosen = SortDialog.show(prefab, SortDialog.eResult.level);
		SortDialog kept = SortDialog.show(prefab, SortDialog.eResult.level);
		world.run("wait 0.1");
		Assert.False(chosen.isEnd);
		// Chosen is not ended after a frame; taps on its children 2 then 1 end it with
		// acquisitionDate. Kept, tapped only on child 0, ends with the level it opened with.
		chosen.transform.GetChild(2).GetComponent<TextButton>().onTaped(null, Vector2.zero, Vector2.zero);
		chosen.transform.GetChild(1).GetComponent<TextButton>().onTaped(null, Vector2.zero, Vector2.zero);
		Assert.True(chosen.isEnd);
		Assert.Equal(SortDialog.eResult.acquisitionDate, chosen.result);
		kept.transform.GetChild(0).GetComponent<TextButton>().onTaped(null, Vector2.zero, Vector2.zero);
		Assert.True(kept.isEnd);
		Assert.Equal(SortDialog.eResult.level, kept.result);
	}

	// A screen that records its steps; each step but onStart holds for one frame before it is done.
	class StepScreen : SceneBase
	{
		public readonly List<string> steps = new List<string>();

		bool step(string name, bool once)
		{
			// Each step but start is done on its second call in a row: the first call finds
			// another name last and returns false, the second finds its own. So "request" is
			// recorded twice, and so is each step after it.
			bool done = once || steps.Count > 0 && steps[steps.Count - 1] == name;
			steps.Add(name);
			return done;
		}

		protected override bool onStart() { return step("start", true); }
		protected override bool onRequest() { return step("request", false); }
		protected override bool onRequesting() { return step("requesting", false); }
		protected override bool onLoad() { return step("load", false); }
		protected override bool onLoading() { return step("loading", false); }
		protected override bool onInit() { return step("init", false); }
		protected override bool onUpdate()
		{
			// The list stops at 14 entries: 1 start, 5 steps twice each (11), and 3 updates. Later
			// frames still return true without adding, so the assert does not depend on how many
			// frames the wait runs.
			if (steps.Count < 14)
			{
				steps.Add("update");
			}
			return true;
		}
	}

	[Fact]
	public void AScreenRunsItsStepsInOrderAndTakesOverFromTheOneBefore()
	{
		world.home();
		GameObject before = world.find("ui_home");
		StepScreen screen = new GameObject("steps").AddComponent<StepScreen>();
		world.run("wait 1");
		Assert.Equal(new[] { "start", "request", "request", "requesting", "requesting", "load", "load", "loading", "loading", "init", "init", "update", "update", "update" }, screen.steps);
		// Compared with == rather than Assert.Null, so the engine's object equality applies, under
		// which a destroyed object equals null.
		Assert.True(before == null);
		// After the takeover the body fader no longer covers the screen.
		Assert.False(ui_root.instance.bodyFader.isCoverd);
		// The screen that has taken over delivers the touches.
		world.run("tap ui_root/m_shortcutBar/items[1]\nwait 2");
		Assert.NotNull(world.find("ui_topmenu_battle"));
	}
}
