using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace pot
{
	/// <summary>
	/// The player's data: what the device keeps (LocalSettings), what the server holds (status,
	/// units, parties, mail, stage clears...) as its last replies gave it, and the calls that
	/// read and change it. Each call goes through ApiService and calls back
	/// (status, result, usr_data): status 1 with the result that the call names on success, the
	/// server's status and its ServerResult otherwise.
	/// </summary>
	public static class UsrData
	{
		// The key under which PlayerPrefs keeps the local settings.
		const string KEY_LOCAL_SETTINGS = "LocalSettings";

		static UsrLocalSettings local_settings = new UsrLocalSettings();
		static UsrPlayerStatusData status = new UsrPlayerStatusData();
		static UsrPlayerStatusData old_status = new UsrPlayerStatusData();
		static UsrLibraryUnitData unit;
		static UsrLibraryDeckData deck;
		static UsrBookData book;
		static UsrLibraryMailData mail;
		static UsrLoginBonusData login_bonus;
		static UsrLibraryFriendStatus friend_canditate;
		static UsrRankingMeData ranking_me = new UsrRankingMeData();
		static UsrRankingData ranking_damage;
		static UsrRankingData ranking_cost;
		static UsrLibraryStageClearData stage_clear;
		static UsrLibraryCcMaterialData cc_material;
		static UsrGameRequest game_request = new UsrGameRequest(UsrGameRequest.eGameType.eQuest, 0, 0, 0);
		static UsrGameResult game_result;
		static UsrOpposeResult oppose_result;
		static UsrClassChangeResult class_change_result;
		static List<UsrMultiPlayerInfo> multi_player_info = new List<UsrMultiPlayerInfo>();
		static int multi_open_map_id;
		static MultiRoomListData multi_room;
		static bool is_ready = false;

		#region 所持データ
		public static UsrLocalSettings LocalSettings
		{
			get { return local_settings; }
		}

		public static UsrPlayerStatusData Status
		{
			get { return status; }
		}

		// The status as it was before the last game's result.
		public static UsrPlayerStatusData OldStatus
		{
			get { return old_status; }
		}

		public static UsrLibraryUnitData Unit
		{
			get { return unit; }
		}

		public static UsrLibraryDeckData Deck
		{
			get { return deck; }
		}

		public static UsrDeckData currentDeck
		{
			get { return status.CurrentDeck; }
		}

		public static UsrBookData Book
		{
			get { return book; }
		}

		public static UsrLibraryMailData Mail
		{
			get { return mail; }
		}

		// Null on a sign-in that gave no bonus.
		public static UsrLoginBonusData LoginBonus
		{
			get { return login_bonus; }
		}

		public static UsrLibraryFriendStatus FriendCanditate
		{
			get { return friend_canditate; }
		}

		public static UsrRankingMeData RankingMeData
		{
			get { return ranking_me; }
		}

		public static UsrRankingData RankingDamage
		{
			get { return ranking_damage; }
		}

		public static UsrRankingData RankingCost
		{
			get { return ranking_cost; }
		}

		public static UsrLibraryStageClearData StageClear
		{
			get { return stage_clear; }
		}

		public static UsrLibraryCcMaterialData CcMaterial
		{
			get { return cc_material; }
		}

		// The game being set up or played; GameSettings and GameRequest are the same.
		public static UsrGameRequest GameSettings
		{
			get { return game_request; }
		}

		public static UsrGameRequest GameRequest
		{
			get { return game_request; }
		}

		public static UsrGameResult GameResult
		{
			get { return game_result; }
		}

		public static UsrOpposeResult OpposeResult
		{
			get { return oppose_result; }
		}

		public static UsrClassChangeResult ClassChangeResult
		{
			get { return class_change_result; }
		}

		// The players of the multiplayer game, the current player first.
		public static List<UsrMultiPlayerInfo> GameMultiPlayerInfo
		{
			get { return multi_player_info; }
		}

		// The room of the multiplayer game: the host's settings and the map, or the room joined.
		public static MultiRoomListData MultiRoom
		{
			get { return multi_room; }
		}

		// Clearing this map opens multiplayer.
		public static int MultiOpenMapID
		{
			get { return multi_open_map_id; }
		}

		public static bool MultiEnable
		{
			get { return stage_clear != null && stage_clear.isCleared(multi_open_map_id); }
		}

		public static bool IsReady
		{
			get { return is_ready; }
		}

		public static UsrUnitData GetUnit(long unit_id)
		{
			return unit != null ? unit.Get(unit_id) : null;
		}

		// Box 0 is the main box, which holds every unit; no other box is kept.
		public static List<UsrUnitData> GetUnitBox(int box_id)
		{
			return box_id == 0 && unit != null ? new List<UsrUnitData>(unit.Data) : new List<UsrUnitData>();
		}

		// A unit that the server has already given, added to the box and the book.
		public static void appendUnit(UsrUnitData data)
		{
			unit.Data.Add(data);
			if (book != null && !book.Data.ContainsKey(data.MstID))
			{
				book.Data.Add(data.MstID, new UsrBookUnitData(data.MstID));
			}
		}

		/// <summary>
		/// Adds an item that the server has already given to what the client shows, without
		/// asking it again.
		/// </summary>
		public static void localItemAdd(UsrItemContainer item)
		{
			switch (item.itemKind)
			{
			case ItemKind.unit:
				appendUnit(item.unitData);
				break;
			case ItemKind.coin:
				status.Coin += item.itemAmount;
				break;
			case ItemKind.stone:
				status.Stone += item.itemAmount;
				break;
			case ItemKind.gacha_point:
				status.FriendPoint += item.itemAmount;
				break;
			case ItemKind.gacha_ticket:
				status.RaregachaTicket += item.itemAmount;
				break;
			}
		}

		public static bool isMapOpen(int r_map_id)
		{
			return stage_clear != null && stage_clear.isOpened(r_map_id);
		}

		public static void releaseAll()
		{
			status = new UsrPlayerStatusData();
			old_status = new UsrPlayerStatusData();
			unit = null;
			deck = null;
			book = null;
			mail = null;
			login_bonus = null;
			friend_canditate = null;
			ranking_me = new UsrRankingMeData();
			ranking_damage = null;
			ranking_cost = null;
			stage_clear = null;
			cc_material = null;
			game_request = new UsrGameRequest(UsrGameRequest.eGameType.eQuest, 0, 0, 0);
			game_result = null;
			oppose_result = null;
			class_change_result = null;
			multi_player_info = new List<UsrMultiPlayerInfo>();
			multi_room = null;
			is_ready = false;
		}
		#endregion

		#region ローカル設定
		public static void loadLocalSettings()
		{
			Dictionary<string, object> json = Json.Deserialize(PlayerPrefs.GetString(KEY_LOCAL_SETTINGS, "{}")) as Dictionary<string, object>;
			local_settings = new UsrLocalSettings(json ?? new Dictionary<string, object>());
		}

		public static void saveLocalSettings()
		{
			PlayerPrefs.SetString(KEY_LOCAL_SETTINGS, local_settings.toJson());
		}

		/// <summary>
		/// Moves the tutorial on to the step and sub-step, here and on the server. Step 8 ends
		/// it.
		/// </summary>
		public static void tutolialStep(int step, int sub_step = 1)
		{
			local_settings.TutorialStep = step;
			local_settings.TutorialSubStep = sub_step;
			if (step >= TUTORIAL_END)
			{
				local_settings.isTutorial = false;
				local_settings.TutorialFirst = 0;
			}
			saveLocalSettings();
			ApiService.call("player/tutorial", new Dictionary<string, object> { { "step", step } }, ignore, null);
		}

		// The skip of the tutorial to the step.
		public static void tutolialStep2(int step, int sub_step)
		{
			tutolialStep(step, sub_step);
		}

		const int TUTORIAL_END = 8;
		#endregion

		#region 共通
		static void ignore(int status, object result, object usr_data)
		{
		}

		static void call(ApiService.API_EVENT callback, int status, object result, object usr_data)
		{
			if (callback != null)
			{
				callback(status, result, usr_data);
			}
		}

		static Dictionary<string, object> dic(Dictionary<string, object> json, string key)
		{
			return json.ContainsKey(key) ? json[key] as Dictionary<string, object> : null;
		}

		// What a reply carries of the player's data: status, units, parties, mail, materials and
		// stage clears, each when it is there.
		static void loadReply(Dictionary<string, object> json)
		{
			if (json.ContainsKey("player"))
			{
				status.loadJson(dic(json, "player"));
			}
			if (json.ContainsKey("unit"))
			{
				unit = new UsrLibraryUnitData(json);
			}
			if (json.ContainsKey("deck"))
			{
				deck = new UsrLibraryDeckData(json);
			}
			if (json.ContainsKey("mail"))
			{
				if (mail == null)
				{
					mail = new UsrLibraryMailData(json);
				}
				else
				{
					mail.loadJson(json);
				}
			}
			if (json.ContainsKey("cc_material"))
			{
				cc_material = new UsrLibraryCcMaterialData(json);
			}
			if (json.ContainsKey("stage_clear"))
			{
				stage_clear = new UsrLibraryStageClearData(dic(json, "stage_clear"));
			}
			if (json.ContainsKey("book"))
			{
				book = new UsrBookData(json);
			}
		}

		// A call whose reply is only the player's data; the callback gets the reply.
		static void callLoad(string api, Dictionary<string, object> fields, ApiService.API_EVENT callback, object usr_data)
		{
			ApiService.call(api, fields, delegate(int status, object result, object data) {
				if (status == 1)
				{
					loadReply(result as Dictionary<string, object>);
				}
				call(callback, status, result, data);
			}, usr_data);
		}
		#endregion

		#region プレイヤー
		/// <summary>
		/// Makes a new player on the server for this device; Status and the session are the new
		/// player's.
		/// </summary>
		public static void playerCreate(ApiService.API_EVENT callback)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "device_id", Env.deviceUniqueIdentifier },
				{ "name", status.PlayerName ?? "" },
			};
			ApiService.call("player/create", fields, delegate(int result_status, object result, object usr_data) {
				if (result_status == 1)
				{
					Dictionary<string, object> json = result as Dictionary<string, object>;
					Env.SessionID = JsonValue.get<string>(json, "session_id", null);
					status = new UsrPlayerStatusData(dic(json, "player"));
				}
				call(callback, result_status, result, usr_data);
			}, null);
		}

		/// <summary>
		/// Signs Env.PlayerID in; the result is true when the server gave a session.
		/// </summary>
		public static void playerLogin(ApiService.API_EVENT callback)
		{
			ApiService.call("player/login", new Dictionary<string, object> { { "device_id", Env.deviceUniqueIdentifier } }, delegate(int result_status, object result, object usr_data) {
				if (result_status == 1)
				{
					Dictionary<string, object> json = result as Dictionary<string, object>;
					Env.SessionID = JsonValue.get<string>(json, "session_id", null);
					status = new UsrPlayerStatusData(dic(json, "player"));
					result = !string.IsNullOrEmpty(Env.SessionID);
				}
				call(callback, result_status, result, usr_data);
			}, null);
		}

		/// <summary>
		/// Loads all that the server holds of the player, the server's clock and today's login
		/// bonus; IsReady turns true once it has.
		/// </summary>
		public static IEnumerator loadSyncResource(ApiService.API_EVENT callback)
		{
			yield return ApiService.callRoutine("player/sync", null, delegate(int result_status, object result, object usr_data) {
				if (result_status == 1)
				{
					Dictionary<string, object> json = result as Dictionary<string, object>;
					ui_root.instance.SetServerTime(JsonValue.get<long>(json, "time", 0));
					loadReply(json);
					old_status = new UsrPlayerStatusData(dic(json, "player"));
					login_bonus = json["login_bonus"] != null ? new UsrLoginBonusData(dic(json, "login_bonus")) : null;
					Dictionary<string, object> ranking = dic(json, "ranking");
					ranking_me = new UsrRankingMeData(dic(ranking, "me"));
					ranking_damage = new UsrRankingData(dic(ranking, "damage"));
					ranking_cost = new UsrRankingData(dic(ranking, "cost"));
					multi_open_map_id = JsonValue.get<int>(json, "multi_open_map_id", multi_open_map_id);
					// A player whose tutorial ended on another device doesn't go through it again.
					if (JsonValue.get<int>(json, "tutorial_step", 0) >= TUTORIAL_END)
					{
						local_settings.isTutorial = false;
						local_settings.TutorialStep = TUTORIAL_END;
					}
					is_ready = true;
				}
				call(callback, result_status, result, usr_data);
			}, null);
		}

		public static void loadPlayerStatus(ApiService.API_EVENT callback, object usr_data = null)
		{
			callLoad("player/status", null, callback, usr_data);
		}

		public static void loadPlayerDeck()
		{
			callLoad("player/deck", null, null, null);
		}

		// The result is the book.
		public static void loadBook(ApiService.API_EVENT callback)
		{
			callLoad("player/book", null, delegate(int status, object result, object usr_data) {
				call(callback, status, status == 1 ? book : result, usr_data);
			}, null);
		}

		/// <summary>
		/// Sends what the client changed of the player: the name, the chosen parties and the
		/// parties' units.
		/// </summary>
		public static void kickServerData()
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "name", status.PlayerName ?? "" },
				{ "select_party", status.DeckID },
				{ "select_multi_party", status.MultiParty },
			};
			if (deck != null)
			{
				fields.Add("deck", deck.toJson());
			}
			callLoad("player/update", fields, null, null);
		}

		// Asks the server's clock, which ui_root's clock follows.
		public static void getServerTime()
		{
			ApiService.call("system/time", null, delegate(int status, object result, object usr_data) {
				if (status == 1)
				{
					ui_root.instance.SetServerTime(JsonValue.get<long>(result as Dictionary<string, object>, "time", 0));
				}
			}, null);
		}

		// The result is the news.
		public static void loadInfomation(ApiService.API_EVENT callback)
		{
			ApiService.call("system/infomation", null, delegate(int status, object result, object usr_data) {
				call(callback, status, status == 1 ? new UsrInfomation(result as Dictionary<string, object>) : result, usr_data);
			}, null);
		}

		// The result is the reply, whose "cipher" is the player id that Lobi is given.
		public static void lobiEncrypt(ApiService.API_EVENT callback)
		{
			ApiService.call("lobi/encrypt", null, callback ?? ignore, null);
		}

		// Makes the code with which this player moves to another device.
		public static void migrationCreate(ApiService.API_EVENT callback)
		{
			ApiService.call("player/migration_create", null, callback ?? ignore, null);
		}

		/// <summary>
		/// Moves the player of that id to this device with the code that was made for it; the
		/// result is true when the server took the code, and this device then is that player.
		/// </summary>
		public static void migrationInput(string player_id, string code, ApiService.API_EVENT callback, object usr_data)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "migration_player_id", player_id },
				{ "code", code },
				{ "device_id", Env.deviceUniqueIdentifier },
			};
			ApiService.call("player/migration_input", fields, delegate(int status, object result, object data) {
				if (status == 1)
				{
					Dictionary<string, object> json = result as Dictionary<string, object>;
					Env.PlayerID = long.Parse(player_id);
					Env.SessionID = JsonValue.get<string>(json, "session_id", null);
					result = true;
				}
				call(callback, status, result, data);
			}, usr_data);
		}
		#endregion

		#region メール
		// The result is the mailbox.
		public static void loadMailbox(ApiService.API_EVENT callback, object usr_data)
		{
			callLoad("mail/list", null, delegate(int status, object result, object data) {
				call(callback, status, status == 1 ? mail : result, data);
			}, usr_data);
		}

		// Reads the mail and takes its gift.
		public static void reciveMail(long mail_id, ApiService.API_EVENT callback, object usr_data)
		{
			callLoad("mail/receive", new Dictionary<string, object> { { "mail_id", mail_id } }, callback, usr_data);
		}

		// Reads every mail and takes their gifts; the result is how many gifts came.
		public static void reciptAllMail(ApiService.API_EVENT callback, object usr_data)
		{
			callLoad("mail/receive_all", null, delegate(int status, object result, object data) {
				call(callback, status, status == 1 ? JsonValue.get<int>(result as Dictionary<string, object>, "count", 0) : result, data);
			}, usr_data);
		}

		public static void deleteMail(long mail_id, ApiService.API_EVENT callback, object usr_data)
		{
			ApiService.call("mail/delete", new Dictionary<string, object> { { "mail_id", mail_id } }, callback ?? ignore, usr_data);
		}

		// Deletes the mail that is read and not protected.
		public static void removeAllMail(ApiService.API_EVENT callback, object usr_data)
		{
			ApiService.call("mail/delete_all", null, callback ?? ignore, usr_data);
		}

		public static void protectMail(long mail_id, bool protect, ApiService.API_EVENT callback, object usr_data)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "mail_id", mail_id },
				{ "protect", protect ? 1 : 0 },
			};
			ApiService.call("mail/protect", fields, callback ?? ignore, usr_data);
		}
		#endregion

		#region フレンド
		/// <summary>
		/// Asks a player to be a friend (kind 1: a helper met in a game); the server refuses it
		/// when the friend list is full.
		/// </summary>
		public static void friendRequest(long player_id, int kind, ApiService.API_EVENT callback)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "friend_id", player_id },
				{ "kind", kind },
			};
			ApiService.call("friend/request", fields, callback ?? ignore, null);
		}
		#endregion

		#region ゲーム
		public static void createQuestGame(int r_map_id, int stage_id, int map_id)
		{
			game_request = new UsrGameRequest(UsrGameRequest.eGameType.eQuest, r_map_id, stage_id, map_id);
		}

		public static void createEventGame(int r_map_id, int stage_id, int map_id)
		{
			game_request = new UsrGameRequest(UsrGameRequest.eGameType.eEvent, r_map_id, stage_id, map_id);
		}

		public static void createTutorialGame(int r_map_id, int stage_id, int map_id)
		{
			game_request = new UsrGameRequest(UsrGameRequest.eGameType.eTutorial, r_map_id, stage_id, map_id);
		}

		public static void createVsGame()
		{
			game_request = new UsrGameRequest(UsrGameRequest.eGameType.eVs, 0, 0, 0);
		}

		// The versus game that sets up the defence map.
		public static void editDefenceMap()
		{
			game_request = new UsrGameRequest(UsrGameRequest.eGameType.eDefence, 0, 0, 0);
		}

		/// <summary>
		/// A multiplayer game hosted by this player: condition 1 lets friends only in, rank is
		/// the lowest rank let in; its players start with this one.
		/// </summary>
		public static void createMultiGame(int condition, string pin, int rank)
		{
			game_request = new UsrGameRequest(UsrGameRequest.eGameType.eMulti, 0, 0, 0);
			multi_player_info = new List<UsrMultiPlayerInfo> { new UsrMultiPlayerInfo() };
			multi_room = new MultiRoomListData {
				OwnerPlayerID = status.PlayerID,
				IsFriend = condition == 1,
				IsPassword = !string.IsNullOrEmpty(pin),
				Rank = rank,
			};
		}

		// A multiplayer game joined as a guest; the room comes with selectMultiRoom.
		public static void createMultiGuest()
		{
			game_request = new UsrGameRequest(UsrGameRequest.eGameType.eMulti, 0, 0, 0);
			multi_player_info = new List<UsrMultiPlayerInfo> { new UsrMultiPlayerInfo() };
			multi_room = null;
		}

		// The room of the multiplayer game, with its map: the host's once the quest is chosen, or
		// the one that the guest joins.
		public static void selectMultiRoom(MultiRoomListData room)
		{
			multi_room = room;
			MstStageManagementData map = MstData.LibraryStageManagementData.Get(room.ReferenceMapID);
			game_request = new UsrGameRequest(UsrGameRequest.eGameType.eMulti, room.ReferenceMapID, map.StageId, map.MapId);
		}

		// The helpers offered for the game; the result is their list.
		public static void gameHelper(ApiService.API_EVENT callback, object usr_data)
		{
			ApiService.call("game/helper", null, delegate(int status, object result, object data) {
				if (status == 1)
				{
					friend_canditate = new UsrLibraryFriendStatus(result as Dictionary<string, object>);
					result = friend_canditate;
				}
				call(callback, status, result, data);
			}, usr_data);
		}

		/// <summary>
		/// Starts the game set up by create*Game on the server, which spends its stamina and
		/// answers with the game's id, enemies and drops.
		/// </summary>
		public static void gameRequestSend(ApiService.API_EVENT callback = null, object usr_data = null)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "game_type", (int)game_request.GameType },
				{ "reference_map_id", game_request.ReferenceMapID },
				{ "stage_id", game_request.StageID },
				{ "map_id", game_request.MapID },
				{ "friend_id", game_request.FriendID },
				{ "deck_id", status.DeckID },
			};
			UsrGameRequest request = game_request;
			ApiService.call("game/request", fields, delegate(int result_status, object result, object data) {
				if (result_status == 1)
				{
					Dictionary<string, object> json = result as Dictionary<string, object>;
					request.loadJson(json);
					loadReply(json);
				}
				call(callback, result_status, result, data);
			}, usr_data);
		}

		// Spends stones to go on with the game after it was lost.
		public static void gameContinue(long game_id, ApiService.API_EVENT callback)
		{
			callLoad("game/continue", new Dictionary<string, object> { { "game_id", game_id } }, callback, null);
		}

		public static void gameResultSend(int exp, int[] items, int[] achievements, int damage, int cost, bool retire)
		{
			gameResultSend(exp, items, achievements, damage, cost, retire, 0L);
		}

		/// <summary>
		/// Ends the game: exp is the map's exp, items the ids of the drops picked up,
		/// achievements the flags of the map's conditions, damage and cost what the game dealt
		/// and spent. The result comes back in GameResult (and OpposeResult for a versus game);
		/// OldStatus keeps the status before it. Status takes the new rank, exp and stamina at
		/// once; the rewards are added as the result screen shows them.
		/// </summary>
		public static void gameResultSend(int exp, int[] items, int[] achievements, int damage, int cost, bool retire, long opponent_id)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "game_id", game_request.GameID },
				{ "exp", exp },
				{ "items", string.Join(",", Array.ConvertAll(items, i => i.ToString())) },
				{ "achievement", string.Join(",", Array.ConvertAll(achievements, i => i.ToString())) },
				{ "damage", damage },
				{ "cost", cost },
				{ "retire", retire ? 1 : 0 },
				{ "opponent_id", opponent_id },
			};
			game_result = null;
			ApiService.call("game/result", fields, delegate(int result_status, object result, object usr_data) {
				if (result_status == 1)
				{
					Dictionary<string, object> json = result as Dictionary<string, object>;
					old_status = new UsrPlayerStatusData(dic(json, "old_player"));
					status.loadNewStatus(dic(json, "player"));
					game_result = new UsrGameResult(dic(json, "result"));
					if (json.ContainsKey("oppose"))
					{
						oppose_result = new UsrOpposeResult(dic(json, "oppose"));
					}
					if (json.ContainsKey("stage_clear"))
					{
						stage_clear = new UsrLibraryStageClearData(dic(json, "stage_clear"));
					}
					if (json.ContainsKey("unit"))
					{
						// The party's units took their exp; the drops come in through localItemAdd.
						foreach (object obj in (List<object>)json["unit"])
						{
							UsrUnitData after = new UsrUnitData(obj as Dictionary<string, object>);
							UsrUnitData before = GetUnit(after.UnitID);
							if (before != null)
							{
								before.loadJson(obj as Dictionary<string, object>);
							}
						}
					}
				}
			}, null);
		}
		#endregion

		#region ガチャ・強化
		// The result is the summoning menu.
		public static void gachaMenu(ApiService.API_EVENT callback, object usr_data)
		{
			ApiService.call("gacha/menu", null, delegate(int status, object result, object data) {
				call(callback, status, status == 1 ? new UsrSummonMenu(result as Dictionary<string, object>) : result, data);
			}, usr_data);
		}

		/// <summary>
		/// Summons from the menu's gacha: type 1 once, 2 as many times as the player can pay up
		/// to 10, 3 free. The units go into the box; the result is the summon.
		/// </summary>
		public static void gacha(int gacha_id, int type, ApiService.API_EVENT callback)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "gacha_id", gacha_id },
				{ "type", type },
			};
			ApiService.call("gacha/draw", fields, delegate(int status, object result, object usr_data) {
				if (status == 1)
				{
					UsrSummonResult summon = new UsrSummonResult(result as Dictionary<string, object>);
					foreach (UsrUnitData data in summon.Units)
					{
						appendUnit(data);
					}
					result = summon;
				}
				call(callback, status, result, usr_data);
			}, null);
		}

		/// <summary>
		/// Feeds the material units to the base unit; the server spends the coins and the
		/// materials. The result is the base unit as it came out.
		/// </summary>
		public static void unitEnhance(long base_id, long[] material_ids, ApiService.API_EVENT callback, object usr_data)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "base_id", base_id },
				{ "material_ids", string.Join(",", Array.ConvertAll(material_ids, i => i.ToString())) },
			};
			ApiService.call("unit/enhance", fields, delegate(int status, object result, object data) {
				if (status == 1)
				{
					Dictionary<string, object> json = result as Dictionary<string, object>;
					loadReply(json);
					result = GetUnit(base_id);
				}
				call(callback, status, result, data);
			}, usr_data);
		}

		/// <summary>
		/// Changes the unit into its class-changed unit; the server spends the materials and the
		/// coins. ClassChangeResult holds the unit before and after; the materials leave CcMaterial
		/// on the result screen.
		/// </summary>
		public static void unitClassChange(long base_id, ApiService.API_EVENT callback, object usr_data)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "base_id", base_id },
			};
			ApiService.call("unit/class_change", fields, delegate(int status, object result, object data) {
				if (status == 1)
				{
					Dictionary<string, object> json = result as Dictionary<string, object>;
					loadReply(json);
					class_change_result = new UsrClassChangeResult(json);
				}
				call(callback, status, result, data);
			}, usr_data);
		}

		/// <summary>
		/// Sells the units for their prices (ui_dollmenu_sale.CharaPrice); the server takes them
		/// out of the box and gives the coins. The reply is the player's data without them.
		/// </summary>
		public static void unitSale(long[] unit_ids, ApiService.API_EVENT callback, object usr_data)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "unit_ids", string.Join(",", Array.ConvertAll(unit_ids, i => i.ToString())) },
			};
			callLoad("unit/sale", fields, callback, usr_data);
		}

		/// <summary>
		/// The tutorial's enhance, of units that aren't the player's: it is worked out here and
		/// nothing goes to the server. Each material gives the exp of a level 1 unit of the base's
		/// rarity.
		/// </summary>
		public static void unitEnhanceTutorial(long[] material_ids, UsrUnitData base_unit)
		{
			MstEnhanceExpData food = MstData.LibraryEnhanceExp.Get(base_unit.MstUnitData.Rarity, 1);
			base_unit.addExp(food != null ? food.Exp * material_ids.Length : 0);
		}

		// Spends stones to make the unit box bigger.
		public static void unitboxExtend(ApiService.API_EVENT callback, object usr_data)
		{
			callLoad("unit/box_extend", null, callback, usr_data);
		}
		#endregion

		#region ショップ
		// Hands a purchase's receipt to the server, which gives the stones it pays for.
		public static void shopStoneReceipt(int store_id, string receipt, ApiService.API_EVENT callback, object usr_data)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "store_id", store_id },
				{ "receipt", receipt },
			};
			callLoad("shop/receipt", fields, callback, usr_data);
		}

		public static void shopStoneReceiptAndroid(int store_id, string receipt, string signature, ApiService.API_EVENT callback = null, object usr_data = null)
		{
			Dictionary<string, object> fields = new Dictionary<string, object> {
				{ "store_id", store_id },
				{ "receipt", receipt },
				{ "signature", signature },
			};
			callLoad("shop/receipt_android", fields, callback, usr_data);
		}
		#endregion
	}
}
