/*
 * Holds one player's profile as parsed from a JSON dictionary: identity, rank and experience,
 * stamina, currencies, menu sizes, selected parties and the nested quest-advance library. Stamina
 * is stored as a value plus the time it was last set. The Stamina property regenerates one point
 * per 300 seconds from that time, up to the maximum, and setting or consuming stamina resets the
 * timestamp. Rank and experience are split into a rank and in-rank experience, converted through
 * MstData.RankupTable. loadJson fills every field, loadNewStatus refreshes a subset, and toJson
 * writes most of them back.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace pot
{

	public class UsrPlayerStatusData
	{
		//	プレイヤーID							player_id
		private long player_id;
		//	プレイヤー名							name
		private string name;
		//	デバイスID							device_id
		private string device_id;

		//	属性（赤/青/黄）						attribute
		private CharaAttributeKind zokusei;

		//	ランク							rank
		private int rank = 1;
		//	経験値							exp
		private int exp;
		//	元帥経験値						cost
		private int cost;
		//	人形メニューサイズ					puppetmax
		private int puppetmax = 30;
		//	フレンドメニューサイズ				friendmax
		private int friendmax = 20;

		//	スタミナ最大値						staminamax
		private int staminamax;
		//	スタミナ							stamina
		private int stamina;
		//	スタミナ最終変更日時					stamina_datetime
		private DateTime stamina_datetime;

		//	所持コイン						coin
		private int coin;
		//	ダイヤ							holystone
		private int holystone;
		//	フレポ							gachapoint
		private int gachapoint;
		//	レアチケ							rareticket
		private int rareticket;

		//	選択ステージ						quest_stage
		private int quest_stage;
		//	選択マップ						quest_map
		private int quest_map;

		//	デッキ							select_party
		private int quest_party = 1;
		/// <summary>
		/// MultiParty raises anything below 7 to 7 on both get and set; loadJson can still store a
		/// lower value here until the next read.
		/// </summary>
		private int multi_party = 7;

		//	招待コード						invite_code
		private string invite_code = "**unknown**";

		//	クエスト進行ステージ・マップ情報
		private UsrLibraryQuestAdvanceData library_quest_advance_data;



		public UsrPlayerStatusData()
		{

		}

		public UsrPlayerStatusData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		//	プレイヤーID
		public long PlayerID
		{
			get { return player_id; }

		}

		//	プレイヤー名
		public string PlayerName
		{
			get { return name; }
			set
			{
				name = value;
			}
		}

		//	所有費用
		public int Cost
		{
			get { return 0; }

		}

		//	スタミナ
		public int Stamina
		{
			get
			{
				//	スタミナがMax値より多い場合
				if (stamina > staminamax)
				{
					//	Max値より多い状態からの回復はない
					return stamina;
				}


				// Elapsed seconds divided by 300 gives regenerated points, truncated by the int
				// cast: stored 10, max 50 and 1000 s elapsed gives 3.33, so 13.
				double minutes = (ui_root.instance.GetNowTime() - stamina_datetime).TotalSeconds / 300.0;

				int result = stamina + (int)minutes;

				if (result > staminamax)
				{
					result = staminamax;
				}

				return result;

			}
			set
			{
				//	スタミナ最終変更日時
				stamina_datetime = ui_root.instance.GetNowTime();

				//	スタミナ
				stamina = value;
			}
		}

		public DateTime staminaDateTime
		{
			get
			{
				// Time the stored value reaches max: with max 50 and stored 40 that is 3000 s
				// after stamina_datetime. It uses the stored value, not the regenerated one, so it
				// stays fixed as time passes.
				float second = ((float)staminamax - (float)stamina) * 300.0f;

				DateTime last_date_time = stamina_datetime.AddSeconds(second);

				return last_date_time;
			}
		}

		/// <summary>
		/// Counts whole missing points only: max 50 with Stamina 47 gives 900 s, ignoring progress
		/// already made toward the next point.
		/// </summary>
		public float staminaTimeSeconds
		{
			get
			{
				// Uses the regenerated Stamina, so this shrinks as time passes.
				return ((float)staminamax - (float)Stamina) * 300.0f;
			}
		}


		//	スタミナ消費処理
		public bool consumeStamina(int value)
		{
			//	元の値に対して、指定の値を引いて、マイナスにならないか？
			if (Stamina - value < 0)
			{
				return false;
			}

			//	設定
			//	※スタミナ回復処理の後に消費しないと計算がおかしくなる
			stamina = Stamina - value;
			// Resetting the timestamp to now drops any partial progress toward the next point,
			// e.g. 250 s of a 300 s interval.
			stamina_datetime = ui_root.instance.GetNowTime();

			//	引けるので引く
			return true;
		}

		//	経験値（通算）
		public int TotalExp
		{
			get
			{
				//	経験値 = ランク内の経験値 + ランクの通算経験値
				return exp + (int)(MstData.RankupTable.GetRankFromRank(rank).TotalExp);
			}
			set
			{
				// Inverse of the getter: the table picks the rank for a total and the remainder
				// goes to exp. If a rank starts at 200 total, setting 250 yields that rank with
				// exp 50.
				MstRankupData rankup_data = MstData.RankupTable.GetRankFromExp(value);
				rank = rankup_data.Rank;
				exp = value - (int)rankup_data.TotalExp;

			}
		}

		//	ランク
		public int Rank
		{
			get { return rank; }
		}

		//	属性（赤/青/黄）
		public CharaAttributeKind Zokusei
		{
			get { return zokusei; }
			set
			{
				zokusei = value;
			}
		}


		//	デッキ
		public int DeckID
		{
			get
			{
				//	値が伝わっていない場合
				if (quest_party == 0)
				{
					//	とりあえずデッキ１に変更
					quest_party = 1;
				}

				return quest_party;
			}
			set
			{
				quest_party = value;

				//	設定された場合
				if (quest_party == 0)
				{
					//	ゼロはエラーも起こすので
					//	とりあえずデッキ１に変更
					quest_party = 1;
				}
			}
		}

		public int MultiParty
		{
			get
			{
				if (multi_party < 7)
				{
					multi_party = 7;
				}

				return multi_party;
			}

			set
			{
				multi_party = value;
				if (value < 7) multi_party = 7;
			}
		}


		//　招待コード
		public string InviteCode
		{
			get { return invite_code; }
			set
			{
				invite_code = value;
			}
		}

		//	現在のパーティを返す
		public UsrDeckData CurrentDeck
		{
			// Indexes UsrData.Deck with the raw fields, bypassing the 0 and below-7 corrections in
			// DeckID and MultiParty.
			get { return UsrData.Deck[quest_party]; }
		}
		public UsrDeckData CurrentMultiDeck
		{
			get { return UsrData.Deck[multi_party]; }
		}

		//	フレンドメニューサイズ
		public int FriendMax
		{
			get { return friendmax; }
			set { friendmax = value; }
		}



		//	経験値割合
		public float ExpRatio
		{
			get
			{
				// Passes only the in-rank experience, not TotalExp.
				return MstData.RankupTable.GetNextRatio(exp);
			}
		}

		//	スタミナ割合
		public float StaminaRatio
		{
			get
			{
				// Uses regenerated stamina; with StaminaMax 0 the float division gives infinity or
				// NaN rather than throwing.
				return (float)Stamina / (float)StaminaMax;
			}
		}

		//	スタミナ最大値
		public int StaminaMax
		{
			get { return staminamax; }
		}

		//	所持コイン
		public int Coin
		{
			get { return coin; }
			set
			{
				coin = value;
			}
		}


		//	ダイヤ
		public int Stone
		{
			get { return holystone; }
			set
			{
				holystone = value;
			}
		}

		//	フレポ
		public int FriendPoint
		{
			get { return gachapoint; }
			set
			{
				gachapoint = value;
			}
		}

		//	レアチケ
		public int RaregachaTicket
		{
			get { return rareticket; }
			set
			{
				rareticket = value;
			}
		}

		//	人形メニューサイズ
		public int MainboxSize
		{
			get { return puppetmax; }
			set { puppetmax = value; }
		}

		//	クエスト進行ユーザ情報
		public UsrLibraryQuestAdvanceData QuestAdvance
		{
			get
			{
				// Created empty on first access, so this property never returns null, even when
				// the loaded JSON had no quest data.
				if (library_quest_advance_data == null)
				{
					library_quest_advance_data = new UsrLibraryQuestAdvanceData();
				}
				return library_quest_advance_data;
			}
		}



		/// <summary>
		/// JSON keys differ from field names in places. The quest party is read from select_party
		/// and the multi party from select_multi_party. toJson writes the quest party as deck_id
		/// and omits the multi party, invite code and device ID.
		/// </summary>
		public void loadJson(Dictionary<string, object> json)
		{
			//	プレイヤーID
			player_id = JsonValue.get<long>(json, "player_id", this.player_id);

			//	プレイヤー名
			name = JsonValue.get<string>(json, "name", this.name);

			//	属性（赤/青/黄）
			zokusei = JsonValue.get<CharaAttributeKind>(json, "attribute", this.zokusei);

			//	ランク
			rank = JsonValue.get<int>(json, "rank", this.rank);

			//	経験値
			exp = JsonValue.get<int>(json, "exp", this.exp);

			//	元帥経験値
			cost = JsonValue.get<int>(json, "cost", this.cost);

			//	スタミナ最大値
			staminamax = JsonValue.get<int>(json, "staminamax", this.staminamax);

			//	スタミナ
			stamina = JsonValue.get<int>(json, "stamina", this.stamina);

			//	スタミナ最終変更日時
			stamina_datetime = JsonValue.get<DateTime>(json, "stamina_datetime", this.stamina_datetime);

			//	所持コイン
			coin = JsonValue.get<int>(json, "coin", this.coin);

			//	ダイヤ
			holystone = JsonValue.get<int>(json, "holystone", this.holystone);

			//	フレポ
			gachapoint = JsonValue.get<int>(json, "gachapoint", this.gachapoint);

			//	レアチケ
			rareticket = JsonValue.get<int>(json, "rareticket", this.rareticket);

			//	人形メニューサイズ
			puppetmax = JsonValue.get<int>(json, "puppetmax", this.puppetmax);

			//	フレンドメニューサイズ
			friendmax = JsonValue.get<int>(json, "friendmax", this.friendmax);

			//	現在クエストパーティ番号
			quest_party = JsonValue.get<int>(json, "select_party", this.quest_party);

			//	現在マルチパーティ番号
			multi_party = JsonValue.get<int>(json, "select_multi_party", multi_party);

			//	選択ステージ
			quest_stage = JsonValue.get<int>(json, "quest_stage", this.quest_stage);

			//	選択マップ
			quest_map = JsonValue.get<int>(json, "quest_map", this.quest_map);

			//　招待コード
			invite_code = JsonValue.get<string>(json, "invite_code", this.invite_code);

			//	クエスト進行情報
			if (json.ContainsKey("library_quest_advance_data"))
			{
				// Replaced only when the key is present, so an earlier quest library survives a
				// load without it.
				library_quest_advance_data = new UsrLibraryQuestAdvanceData(json["library_quest_advance_data"] as Dictionary<string, object>);
			}

		}

		/// <summary>
		/// Refreshes rank, experience, cost, stamina with its timestamp, and the menu sizes; ID,
		/// name, attribute, currencies, parties and quest progress are left as they are.
		/// </summary>
		public void loadNewStatus(Dictionary<string, object> json)
		{
			//	ランク
			rank = JsonValue.get<int>(json, "rank", this.rank);

			//	経験値
			exp = JsonValue.get<int>(json, "exp", this.exp);

			//	元帥経験値
			cost = JsonValue.get<int>(json, "cost", this.cost);

			//	スタミナ最大値
			staminamax = JsonValue.get<int>(json, "staminamax", this.staminamax);

			//	スタミナ
			stamina = JsonValue.get<int>(json, "stamina", this.stamina);

			//	スタミナ最終変更日時
			stamina_datetime = JsonValue.get<DateTime>(json, "stamina_datetime", this.stamina_datetime);

			//	人形メニューサイズ
			puppetmax = JsonValue.get<int>(json, "puppetmax", this.puppetmax);

			//	フレンドメニューサイズ		
			friendmax = JsonValue.get<int>(json, "friendmax", this.friendmax);

		}



		public string toJson()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("{");

			//	プレイヤーID
			sb.Append(JsonValue.encode("player_id", player_id));
			sb.Append(",");

			//	プレイヤー名
			sb.Append(JsonValue.encode("name", name));
			sb.Append(",");

			//	属性（赤/青/黄）
			sb.Append(JsonValue.encode("attribute", zokusei));
			sb.Append(",");

			//	ランク
			sb.Append(JsonValue.encode("rank", rank));
			sb.Append(",");

			//	経験値
			sb.Append(JsonValue.encode("exp", exp));
			sb.Append(",");

			//	元帥経験値
			sb.Append(JsonValue.encode("cost", cost));
			sb.Append(",");

			//	スタミナ最大値
			sb.Append(JsonValue.encode("staminamax", staminamax));
			sb.Append(",");

			//	スタミナ
			sb.Append(JsonValue.encode("stamina", stamina));
			sb.Append(",");

			//	スタミナ最終変更日時
			sb.Append(JsonValue.encode("stamina_datetime", stamina_datetime));
			sb.Append(",");

			//	所持コイン
			sb.Append(JsonValue.encode("coin", coin));
			sb.Append(",");

			//	ダイヤ
			sb.Append(JsonValue.encode("holystone", holystone));
			sb.Append(",");

			//	フレポ
			sb.Append(JsonValue.encode("gachapoint", gachapoint));
			sb.Append(",");

			//	レアチケ
			sb.Append(JsonValue.encode("rareticket", rareticket));
			sb.Append(",");

			//	人形メニューサイズ	
			sb.Append(JsonValue.encode("puppetmax", puppetmax));
			sb.Append(",");

			//	フレンドメニューサイズ	
			sb.Append(JsonValue.encode("friendmax", friendmax));
			sb.Append(",");

			//	現在のパーティ番号
			sb.Append(JsonValue.encode("deck_id", quest_party));
			sb.Append(",");

			//	選択ステージ
			sb.Append(JsonValue.encode("quest_stage", quest_stage));
			sb.Append(",");

			//	選択マップ
			sb.Append(JsonValue.encode("quest_map", quest_map));
			sb.Append(",");

			//	クエスト進行ステージ・マップ情報
			if (library_quest_advance_data == null)
			{
				// Serializing creates an empty quest library if none exists, so toJson changes
				// state the first time it runs without one.
				library_quest_advance_data = new UsrLibraryQuestAdvanceData();
			}
			string temp = library_quest_advance_data.toJson();
			sb.Append(temp);

			sb.Append("}");

			return sb.ToString();
		}


		public string Json
		{
			get
			{
				return toJson();
			}
		}


	}
}
