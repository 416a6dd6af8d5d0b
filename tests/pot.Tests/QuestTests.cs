/*
 * Runs the quest screens through GameWorld and checks what UsrData and the server's saved player
 * hold. Each test reaches the difficulty select by a direct fadeToEnd, then taps or waits on scene
 * paths through the map, helper and party selects. Each test builds its own GameWorld: with true
 * for a player past the tutorial, without it for the tutorial test. A test may first edit the
 * stored player through onServer, before toTitle, so that the game loads the change. ui_quest's
 * open sheet is a static, so it is reset to -1 on creation and on disposal, and no test's sheet
 * reaches the next.
 */
using System.Collections.Generic;
using System.Text.Json.Nodes;
using pot;
using Xunit;

// The quest selection: the difficulty, the quest, the helper and the party, up to the battle's
// request, as a player past the tutorial uses it and as the tutorial's steps lead through it.
public class QuestTests : System.IDisposable
{
	public const string AdvButton = "ui_quest/uiQuestPrefab(Clone)/mapSelectScene(Clone)/button";
	public const string Helper = "ui_quest_friend_select/friendList/matchingBox(Clone)/button";
	const string Maps = "ui_quest/uiQuestPrefab(Clone)/mapSelectScene(Clone)/objParent/mapSelectFrame(Clone)";

	/// <summary>
	/// Null until a test assigns it; each test creates it before any helper runs, and Dispose
	/// expects one to exist.
	/// </summary>
	GameWorld world;

	// The quest screen keeps its sheet in a static, as from the game's launch.
	public QuestTests()
	{
		ui_quest.setOpenSheet(-1);
	}

	public void Dispose()
	{
		world.Dispose();
		ui_quest.setOpenSheet(-1);
	}

	// Another player on the server, whom the helper select offers.
	long otherPlayer()
	{
		long id = 0;
		// The reply's player.player_id is written into id, and the wait ends only once a nonzero
		// id arrives.
		ApiService.call("player/create", null, (status, result, usr_data) =>
			id = pot.JsonValue.get<long>((Dictionary<string, object>)((Dictionary<string, object>)result)["player"], "player_id", 0), null);
		world.until(() => id != 0);
		return id;
	}

	// The player's state on the server, changed before the game loads it.
	void onServer(System.Action<JsonObject> change)
	{
		// Load, change and save happen together, so the change is in the stored player when the
		// game next reads it.
		JsonObject player = world.server.players.load(Env.PlayerID);
		change(player);
		world.server.players.save(player);
	}

	// Stage 1 of the beginners' sheet cleared, stage 2's first map open.
	static void stageOneCleared(JsonObject player)
	{
		// Maps 1000101 to 1000103 get a clear, and 1000201 is opened without one. Achievement 7 on
		// 1000101 and 0 on the rest is why map 0 shows the first star and map 2 does not in the
		// test below.
		JsonArray clear = new JsonArray();
		foreach (int map in new[] { 1000101, 1000102, 1000103, 1000201 })
		{
			clear.Add(new JsonObject { ["map_id"] = map, ["achievement"] = map == 1000101 ? 7 : 0,
				["date_open"] = "2020-01-01 00:00:00", ["date_clear"] = map == 1000201 ? "0001-01-01 00:00:00" : "2020-01-01 00:00:00" });
		}
		player["stage_clear"] = clear;
		// Moves the first sheet's advance data to stage 2, which the difficulty select then shows
		// as 2-1.
		player["status"]["library_quest_advance_data"]["items"][0]["advance_stage_number"] = 2;
	}

	MapSelectButton caption(int index)
	{
		// Captions are found by index among the base points of the first dot set; index 0 is the
		// stage's first map.
		return world.find(Maps + "/map_select_origin/map_dot_set_prefab[0](Clone)/base_points[" + index + "]/mapCaption(Clone)/map_select_button").GetComponent<MapSelectButton>();
	}

	// The achievement plate's star of its first achievement (clearing the map).
	UnityEngine.SpriteRenderer firstStar
	{
		get { return world.find("ui_quest/uiQuestPrefab(Clone)/mapSelectScene(Clone)/objParent/achievementPlate(Clone)/bar_origin/barPrefab(Clone)").GetComponent<AchievementBar>().Star; }
	}

	// A tap on the middle of that object's collider, for objects that share their name.
	void tapOn(UnityEngine.GameObject go)
	{
		// The collider's centre is in world coordinates; InvariantCulture keeps a dot as the
		// decimal point so the tap script reads it in any locale.
		UnityEngine.Vector3 at = go.GetComponent<UnityEngine.Collider2D>().bounds.center;
		world.run(string.Format(System.Globalization.CultureInfo.InvariantCulture, "tap {0},{1}", at.x, at.y));
	}

	void toTitle()
	{
		world.waitFor("ui_title/title/back");
		world.until(() => world.text("versionText") != "");
	}

	// From the title to the difficulty select, as the battle menu's quest item (TopMenuBattle)
	// that the home's shortcut bar opens leads there.
	void toDifficultySelect()
	{
		toTitle();
		// Goes to the difficulty select by fadeToEnd rather than by taps, with ui_home as its
		// second scene.
		ui_root.instance.fadeToEnd("ui_quest_difficulty_select", "ui_home");
		world.waitFor("ui_quest_difficulty_select/beginner/button");
		world.run("wait 2");
	}

	void tapWhenReady(string name)
	{
		world.waitFor(name);
		// The two-second wait comes before the tap, so a screen that has only just appeared takes
		// it.
		world.run("wait 2\ntap " + name);
	}

	void start()
	{
		tapWhenReady("ui_quest_party_select/start_button");
		// Waits until ApiService has no call running, so the party check or game request has its
		// answer before any assertion.
		world.until(() => !ApiService.isBusy);
	}

	[Fact]
	public void APlayerChoosesAQuestAndAHelperAndStartsTheBattle()
	{
		world = new GameWorld(true);
		long helper = otherPlayer();
		toDifficultySelect();
		world.run("tap ui_quest_difficulty_select/beginner/button");
		tapWhenReady(AdvButton);
		tapWhenReady(Helper);
		// Tapping the helper sets the request's FriendID to that player at once.
		Assert.Equal(helper, UsrData.GameRequest.FriendID);
		world.run("tap ok_button");
		world.waitFor("ui_quest_party_select/start_button");
		world.run("wait 2");
		Assert.Equal("Lv1", world.text("ui_quest_party_select/party/card[10]/cardPrefab/levelText"));
		start();

		JsonObject player = world.server.players.load(Env.PlayerID);
		Assert.Equal(1000101, (int)player["game"]["reference_map_id"]);
		// The start leaves 7 stamina, as the first map's request does in ServerTests.
		Assert.Equal(7, (int)player["status"]["stamina"]);
		Assert.NotNull(UsrData.GameRequest.FriendUnit);
	}

	[Fact]
	public void TheQuestScreenOpensTheMapsUpToTheProgressAndKeepsTheChosenOne()
	{
		world = new GameWorld(true);
		onServer(stageOneCleared);
		toDifficultySelect();
		Assert.Equal("ステージ　2-1", world.text("ui_quest_difficulty_select/beginner/stage_adv"));
		world.run("tap ui_quest_difficulty_select/beginner/button");
		world.waitFor(AdvButton);
		world.run("wait 2");
		Assert.Equal(MapSelectButton.eState.clear, caption(0).state);
		Assert.True(firstStar.enabled);
		// Choosing map 2 moves the plate to that map's achievement 0, so the first star turns off.
		tapOn(caption(2).gameObject);
		Assert.Equal(MapSelectButton.eState.clear, caption(2).state);
		Assert.False(firstStar.enabled);
		world.run("tap " + AdvButton);
		world.waitFor("ui_quest_friend_select/ok_button");
		Assert.Equal(1000103, UsrData.GameRequest.ReferenceMapID);

		// Back on the quest screen, the chosen map is chosen again; the second stage opens only
		// its first map.
		world.run("wait 2\ntap backButton");
		world.waitFor(AdvButton);
		world.run("wait 2");
		Assert.Equal(MapSelectButton.eState.clear, caption(2).state);
		// The stage_origin's second child is stage 2; its tap_control switches the map select to
		// that stage.
		tapOn(world.find("ui_quest/uiQuestPrefab(Clone)/stage_origin").transform.GetChild(1).Find("tap_control").gameObject);
		Assert.Equal(MapSelectButton.eState.locked, caption(1).state);
		// A tap on the locked second map doesn't move the choice, so the request still goes to
		// 1000201.
		tapOn(caption(1).gameObject);
		Assert.Equal(MapSelectButton.eState.clear, caption(0).state);
		world.run("tap " + AdvButton);
		world.waitFor("ui_quest_friend_select/ok_button");
		Assert.Equal(1000201, UsrData.GameRequest.ReferenceMapID);
	}

	[Fact]
	public void WithoutTheMapsStaminaThePartyCheckSendsNoGame()
	{
		world = new GameWorld(true);
		// Stamina 2 is below the map's cost, so the party check must stop before any game reaches
		// the server.
		onServer(player => player["status"]["stamina"] = 2);
		toDifficultySelect();
		world.run("tap ui_quest_difficulty_select/beginner/button");
		tapWhenReady(AdvButton);
		tapWhenReady("ui_quest_friend_select/ok_button");
		start();
		Assert.Equal("スタミナが足りません。", world.text("m_dialogOk(Clone)/textMesh"));
		Assert.Null(world.server.players.load(Env.PlayerID)["game"]);

		// Closing the dialog leaves the player on the party select.
		world.run("tap m_dialogOk(Clone)/buttons[0]\nwait 2");
		Assert.Null(world.find("m_dialogOk(Clone)"));
		Assert.NotNull(world.find("ui_quest_party_select/start_button"));
	}

	[Fact]
	public void TheTutorialsSkipOnTheQuestScreenGoesOnToTheSummonsStep()
	{
		// Without true the player is in the tutorial, which reaches the agreement dialog after the
		// title.
		world = new GameWorld();
		toTitle();
		world.run("tap back");
		world.waitFor("agrementDlgPrefab(Clone)");
		world.run("tap buttons[0]");
		tapWhenReady("tap_pictureObject[4]");
		tapWhenReady("ui_quest/skipObject(Clone)/buttons[0]");
		world.until(() => world.find("ui_quest/skipObject(Clone)") == null && !ApiService.isBusy);

		Assert.Equal(6, (int)world.server.players.load(Env.PlayerID)["tutorial_step"]);
		Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("SkipTutorial"));
		// The home lets the tutorial on to the summon.
		world.waitFor("ui_home");
		// The shortcut bar's items[3] leads to the summon scene once the skip has set step 6.
		world.run("wait 2\ntap ui_root/m_shortcutBar/items[3]\nwait 5");
		Assert.Equal("ui_summon", world.scene);
	}

	[Fact]
	public void AFullDollBoxAsksOnTheQuestScreenToMakeRoom()
	{
		world = new GameWorld(true);
		onServer(player => {
			JsonArray units = player["units"].AsArray();
			// Copies of the first unit get ids counting from 100 until the count reaches
			// puppetmax; with 4 units and a puppetmax of 50 the loop adds 46 copies, ids 100 to
			// 145. DeepClone gives each copy its own node.
			for (int id = 100; units.Count < (int)player["status"]["puppetmax"]; id++)
			{
				JsonNode unit = units[0].DeepClone();
				unit["unit_id"] = id;
				units.Add(unit);
			}
		});
		toDifficultySelect();
		world.run("tap ui_quest_difficulty_select/beginner/button");
		// The full box is caught as soon as the beginner sheet opens, before any map is chosen.
		world.waitFor("ui_quest/dollSurplusDialogPrefab(Clone)");
		Assert.Equal("ドールボックスがいっぱいです", world.text("ui_quest/dollSurplusDialogPrefab(Clone)/Doll_Surplus_title"));
		world.run("wait 2\ntap ui_quest/dollSurplusDialogPrefab(Clone)/buttons[1]");
		world.until(() => world.find("ui_quest/dollSurplusDialogPrefab(Clone)") == null);
	}

	[Fact]
	public void AQuestKeptPastTheProgressOpensAtTheProgress()
	{
		world = new GameWorld(true);
		// The local settings put the beginner sheet at stage 2 map 3, past the server's progress,
		// yet the request below still goes to 1000101.
		UnityEngine.PlayerPrefs.SetString("LocalSettings", "{\"tutorial\":false,\"tutorial_step\":8,\"quest_play\":[{\"sheet_id\":1,\"advance_stage_number\":2,\"advance_map_number\":3}]}");
		toDifficultySelect();
		world.run("tap ui_quest_difficulty_select/beginner/button");
		tapWhenReady(AdvButton);
		world.waitFor("ui_quest_friend_select/ok_button");
		Assert.Equal(1000101, UsrData.GameRequest.ReferenceMapID);
	}

	[Fact]
	public void TheIntermediateSheetStartsAtItsFirstMap()
	{
		world = new GameWorld(true);
		toDifficultySelect();
		world.run("tap ui_quest_difficulty_select/intermediate/button");
		tapWhenReady(AdvButton);
		tapWhenReady("ui_quest_friend_select/ok_button");
		start();

		JsonObject player = world.server.players.load(Env.PlayerID);
		// The intermediate sheet's first map is 2000101, and choosing that sheet leaves ui_quest's
		// open sheet at 2.
		Assert.Equal(2000101, (int)player["game"]["reference_map_id"]);
		Assert.Equal(2, ui_quest.getOpenSheet());
	}
}
