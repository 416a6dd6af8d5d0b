/*
 * Runs a small score-and-lives demo around the FiveRocks SDK, drawing every screen with
 * immediate-mode GUI. Start hooks the SDK placement events and restores best score and rubies from
 * PlayerPrefs. It then either waits paused on the welcome screen or starts play at once.
 * gameState, score and life are static, so they outlive the scene reload that RestartGame
 * performs. Placement callbacks only post toasts through ShowMessage, and dismissing a placement
 * schedules RestartGame for when the toast queue drains.
 */
using UnityEngine;
using System;
using FiveRocksUnity;


public class GameControl : MonoBehaviour, FiveRocksActionRequestHandler
{
	/// <summary>
	/// Set in Start to the most recently started instance.
	/// </summary>
	public static GameControl instance = null;

	public static int score = 0;

	public static int life = 0;

	private int bestScore = 0;

	private int ruby = 0;

	/// <summary>
	/// Static, so after RestartGame reloads the level the new instance still sees Gameover, and
	/// Start skips the welcome screen.
	/// </summary>
	public static GameState gameState;

	public GUISkin mySkin;

	// Use this for initialization
	void Start ()
	{
		Debug.Log("GameControl.Awake()");

		FiveRocks.OnPlacementContentNone     += OnPlacementContentNone;
		FiveRocks.OnPlacementContentReady    += OnPlacementContentReady;
		FiveRocks.OnPlacementContentShow     += OnPlacementContentShow;
		FiveRocks.OnPlacementContentClose    += OnPlacementContentClose;
		FiveRocks.OnPlacementContentClick    += OnPlacementContentClick;
		FiveRocks.OnPlacementContentDismiss  += OnPlacementContentDismiss;

		FiveRocks.SetAppDataVersion("20131901");
		FiveRocks.SetUserId("234232");
		FiveRocks.SetUserLevel(1);
		FiveRocks.SetUserFriendCount(3);
		FiveRocks.SetUserCohortVariable(1, "DemoUser");

		instance = this;

		bestScore = PlayerPrefs.GetInt("BestScore", 0);
		ruby = PlayerPrefs.GetInt("Ruby", 0);

		// Time.timeScale 0 pauses time-driven gameplay while OnGUI keeps running, so the welcome
		// buttons still respond.
		if (gameState == GameState.Welcome) 
		{
			Time.timeScale = 0f;
			gameState = GameState.Welcome;
		}
		else
		{
			StartGame();
		}
	}

	void OnDestroy ()
	{
		Debug.Log("GameControl.OnDestroy()");

		// Unhooking matters because these SDK events are static, and each reload creates a fresh
		// GameControl that subscribes again.
		FiveRocks.OnPlacementContentNone     -= OnPlacementContentNone;
		FiveRocks.OnPlacementContentReady    -= OnPlacementContentReady;
		FiveRocks.OnPlacementContentShow     -= OnPlacementContentShow;
		FiveRocks.OnPlacementContentClose    -= OnPlacementContentClose;
		FiveRocks.OnPlacementContentClick    -= OnPlacementContentClick;
		FiveRocks.OnPlacementContentDismiss  -= OnPlacementContentDismiss;
	}

	void StartGame ()
	{
		GameControl.score = 0;
		GameControl.life = 1;
		gameState = GameState.Playing;
		Time.timeScale = 1f;

		FiveRocks.TrackEvent("Play", "Start");
		// Asks the SDK to prepare the "Restart" placement now, so the Try again button can show it
		// after game over.
		FiveRocks.RequestPlacementContent("Restart");
	}

	public void GameOver ()
	{
		Time.timeScale = 0f;
		gameState = GameState.Gameover;

		// Check BestScore
		CheckHighscore();
		FiveRocks.TrackEvent("Play", "End");
	}

	void RestartGame()
	{
		// Unsubscribes itself first; otherwise the handler would stay attached to the static
		// OnEmpty event and fire again after the reload.
		GUIToast.OnEmpty -= RestartGame;
		Application.LoadLevel(Application.loadedLevel);
	}
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}

	void OnPlacementContentNone (string placement)
	{
		ShowMessage("FiveRocks.OnPlacementContentNone({0})", placement);
	}

	void OnPlacementContentReady (string placement)
	{
		ShowMessage("FiveRocks.OnPlacementContentReady({0})", placement);
	}

	void OnPlacementContentShow (string placement)
	{
		ShowMessage("FiveRocks.OnPlacementContentShow({0})", placement);
	}

	void OnPlacementContentClose (string placement)
	{
	}

	void OnPlacementContentClick (string placement, FiveRocksActionRequest actionRequest)
	{
		// A click or dismiss may carry an action request, which is dispatched to this object as
		// the SDK's action-request handler.
		if (actionRequest != null)
		{
			actionRequest.DispatchTo(this);
		}
	}

	void OnPlacementContentDismiss (string placement, FiveRocksActionRequest actionRequest)
	{
		if (actionRequest != null)
		{
			actionRequest.DispatchTo(this);
		}

		// The restart waits until GUIToast raises OnEmpty, so queued placement messages finish
		// showing before the level reloads.
		GUIToast.OnEmpty += RestartGame;
	}

	public void OnPurchaseRequest (string campaignId, string productId)
	{
		ShowMessage("FiveRocks.OnPurchaseRequest(campaignId={0}, productId={1})", campaignId, productId);
	}

	public void OnRewardRequest (string id, string name, int quantity, string token)
	{
		ShowMessage("FiveRocks.OnRewardRequest(id={0}, name={1}, quantity={2}, token={3})", id, name, quantity, token);

	}

	private void ShowMessage (string format, params object[] args)
	{
		var message = string.Format(format, args);
		GUIToast.Add(message);
		Debug.Log(message);
	}

	/// <summary>
	/// Draws three overlapping full-screen areas: the stats, the ruby count aligned right, and the
	/// SDK version pushed to the bottom. Then come the toasts and the panel for the current
	/// gameState, all inside one GUIScale pair, so sizes are in 640-high units.
	/// </summary>
	void OnGUI ()
	{
		GUI.skin = mySkin;
		GUIScale.Begin();
		GUILayout.BeginArea(new Rect(0, 0, GUIScale.width, GUIScale.height));
		GUILayout.Label(" Best Score: " + bestScore);
		GUILayout.Label(" Score: " + score);
		GUILayout.Label(" Life: " + life);
		GUILayout.EndArea();

		GUILayout.BeginArea(new Rect(0, 0, GUIScale.width, GUIScale.height));
		var style = new GUIStyle(GUI.skin.label);
		style.alignment = TextAnchor.UpperRight;
		GUILayout.Label(" Ruby: " + ruby, style);
		GUILayout.EndArea();


		GUILayout.BeginArea(new Rect(0, 0, GUIScale.width, GUIScale.height));
		GUILayout.FlexibleSpace();
		GUILayout.Label(" 5Rock SDK ver." + FiveRocks.Version);
		GUILayout.EndArea();
		// GUIToast.Draw nests its own GUIScale pair, which here only bumps the depth counter.
		GUIToast.Toast();

		if (gameState == GameState.Welcome)
		{
			GUILayout.BeginArea(new Rect(0, 0, GUIScale.width, GUIScale.height));
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
			GUILayout.FlexibleSpace();
			if (GUILayout.Button("Start"))
			{
				StartGame();
			}

			if (GUILayout.Button("Buy Ruby"))
			{
				ruby += 10;
				PlayerPrefs.SetInt("Ruby", ruby);

				FiveRocks.TrackPurchase("ruby-10", "USD", 4.99);
				FiveRocks.TrackEvent("Economy", "BuyRuby", "OnStart", "Normal", "ruby", 10);
				ShowMessage("You got 10 rubies for $4.99");
			}

			GUILayout.FlexibleSpace();
			if (GUILayout.Button("Quit"))
			{
				Application.Quit();
			}
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
		else if (gameState == GameState.Playing)
		{
			GUILayout.BeginArea(new Rect(0, 0, GUIScale.width, GUIScale.height));
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
			GUILayout.FlexibleSpace();
			if (ruby > 0)
			{
				if (GUILayout.Button("+Life (1 ruby)"))
				{
					ruby--;
					PlayerPrefs.SetInt("Ruby", ruby);

					FiveRocks.TrackEvent("Economy", "UseRuby", "ForLife", "Normal", "ruby", -1);
					life++;
				}
			}
			else
			{
				GUILayout.Label("No Ruby");
			}
			GUILayout.EndVertical();
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}
		else if (gameState == GameState.Gameover)
		{
			GUILayout.BeginArea(new Rect(0, 0, GUIScale.width, GUIScale.height));
			GUILayout.BeginHorizontal();
			GUILayout.FlexibleSpace();
			GUILayout.BeginVertical();
			GUILayout.FlexibleSpace();
			GUILayout.Label("Game Over");

			// CheckHighscore writes the new best only to PlayerPrefs, not to bestScore. So this
			// banner keeps showing for the whole game-over screen, and the field is refreshed only
			// on the next Start.
			if (score > bestScore)
			{
				GUI.color = Color.red;
				GUILayout.Label("New Best Score");
				GUILayout.Label("You got 1 ruby!");
				GUI.color = Color.white;
			}

			if (GUILayout.Button("Try again"))
			{
				// Shows the prepared placement if one is ready, and the restart then happens from
				// OnPlacementContentDismiss; otherwise the level reloads at once.
				if (FiveRocks.HasPlacementContent("Restart"))
				{
					FiveRocks.ShowPlacementContent("Restart");
				}
				else
				{
					RestartGame();
				}
			}

			if (GUILayout.Button("Buy Ruby"))
			{
				ruby += 10;
				PlayerPrefs.SetInt("Ruby", ruby);

				FiveRocks.TrackPurchase("ruby-10", "USD", 4.99);
				FiveRocks.TrackEvent("Economy", "BuyRuby", "OnGameOver", "Normal", "ruby", 10);
				ShowMessage("You got 10 rubies for $4.99");
			}

			GUILayout.FlexibleSpace();
			if (GUILayout.Button("Quit"))
			{
				Application.Quit();
			}
			GUILayout.EndVertical();
			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();
			GUILayout.EndArea();
		}

		GUIScale.End();
	}

	public void CheckHighscore()
	{
		// Only a strictly higher score counts. A new best stores the score and awards one ruby,
		// and both are persisted immediately.
		if (score > bestScore)
		{
			PlayerPrefs.SetInt("BestScore", score);
			ruby++;
			PlayerPrefs.SetInt("Ruby", ruby);

			FiveRocks.TrackEvent("Economy", "EarnRuby", "ByBestScore", "Normal", "ruby", 1);
		}
	}

}
