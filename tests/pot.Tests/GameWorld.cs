using System;
using System.IO;
using UnityEngine;

// The whole game as the player runs it, against the server stand-in of ServerWorld: scene 0 of the
// scene list, and the player's commands (wait, tap, drag, type, key).
public class GameWorld : ServerWorld
{
	UnityPlayer.Player player;

	public GameWorld() : this(false)
	{
	}

	// With tutorialDone, the game starts as a player made on the server beforehand who has ended
	// the tutorial, as after a first run through it.
	public GameWorld(bool tutorialDone)
	{
		releaseAll();
		if (tutorialDone)
		{
			System.Collections.Generic.Dictionary<string, object> made = null;
			run(ApiService.callRoutine("player/create", null, (status, result, usr_data) => made = (System.Collections.Generic.Dictionary<string, object>)result, null));
			pot.Env.PlayerID = pot.JsonValue.get<long>((System.Collections.Generic.Dictionary<string, object>)made["player"], "player_id", 0);
			pot.Env.SessionID = (string)made["session_id"];
			run(ApiService.callRoutine("player/tutorial", new System.Collections.Generic.Dictionary<string, object> { { "step", 8 } }, (status, result, usr_data) => { }, null));
			PlayerPrefs.SetString("LocalSettings", "{\"tutorial\":false,\"tutorial_step\":8,\"tutorial_first\":1}");
		}
		player = new UnityPlayer.Player(Path.Combine(RepoRoot, "001_pot"), Application.dataFolder);
	}

	static void releaseAll()
	{
		pot.MstData.releaseAll();
		pot.UsrData.releaseAll();
		RuntimeData.releaseAll();
		ui_root.startMode = 0;
	}

	// The game started anew on another device, with a data folder of its own, against the same server.
	public void newDevice()
	{
		Engine.reset();
		PlayerPrefs.reset();
		releaseAll();
		pot.Env.PlayerID = 0;
		player = new UnityPlayer.Player(Path.Combine(RepoRoot, "001_pot"), Path.Combine(dir, "device"));
	}

	// One player command a line.
	public void run(string commands)
	{
		foreach (string line in commands.Split('\n'))
		{
			player.command(line.Trim());
		}
	}

	// An active object by name, or by path from a root; null when there is none.
	public GameObject find(string name)
	{
		return UnityPlayer.Player.target(name);
	}

	public string text(string name)
	{
		return find(name).GetComponent<TextMesh>().text;
	}

	// The scene that ui_root was asked for last: the one it is loading (whether or not the scene
	// list holds it yet), else the one it shows.
	public string scene
	{
		get
		{
			const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
			object req = typeof(ui_root).GetField("currentReq", flags).GetValue(ui_root.instance);
			System.Reflection.FieldInfo name = req == null ? null : req.GetType().GetField("scene_name");
			return name != null ? (string)name.GetValue(req) : (string)typeof(ui_root).GetField("currenSceneName", flags).GetValue(ui_root.instance);
		}
	}

	// From the title to the home screen, as a player past the tutorial taps through it.
	public void home()
	{
		waitFor("ui_title/title/back");
		run("wait 1\ntap back");
		waitFor("ui_home");
		run("wait 1");
	}

	// Runs frames until the object is there (at most a minute of game time).
	public GameObject waitFor(string name)
	{
		until(() => find(name) != null);
		return find(name);
	}
}
