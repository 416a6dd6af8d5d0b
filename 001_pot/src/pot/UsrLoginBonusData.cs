using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A login bonus. The one that a sign-in hands out holds the consecutive-login table, the
	/// total-login table, the event tables and the friend points got from helpers; each table
	/// holds its rewards, the player's day in it and today's reward.
	/// </summary>
	public class UsrLoginBonusData
	{
		//	連続ログイン						continuity
		private UsrLoginBonusData continuity_bonus;
		//	累計ログイン						total
		private UsrLoginBonusData total_bonus;
		//	イベントログイン					special
		private List<UsrLoginBonusData> special_bonus;
		//	イベントテーブル数					special_table_num
		private int special_table_num;
		//	フレンドからのポイント				friend_num, other_num, total_point
		private int friend_num;
		private int other_num;
		private int total_point;

		//	テーブル名							name
		private string name = "";
		//	日数								day
		private int day;
		//	報酬一覧							table
		private List<UsrLoginBonusItem> now_table = new List<UsrLoginBonusItem>();
		//	本日の報酬							bonus
		private UsrLoginBonusItem bonus;
		//	期間（yyyy-MM-dd）					begin_day, end_day
		private string begin_day = "";
		private string end_day = "";
		//	画像								title_plate_img, stamp_bg_img
		private string title_plate_img = "";
		private string stamp_bg_img = "";

		public UsrLoginBonusData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public UsrLoginBonusData ContinuetyBonus
		{
			get { return continuity_bonus; }
		}

		public UsrLoginBonusData TotalBonus
		{
			get { return total_bonus; }
		}

		public List<UsrLoginBonusData> SpecialBonus
		{
			get { return special_bonus; }
		}

		public int SpecialTableNum
		{
			get { return special_table_num; }
		}

		public int FriendNum
		{
			get { return friend_num; }
		}

		public int OtherNum
		{
			get { return other_num; }
		}

		public int TotalPoint
		{
			get { return total_point; }
		}

		public string Name
		{
			get { return name; }
		}

		public int Day
		{
			get { return day; }
		}

		public List<UsrLoginBonusItem> NowTable
		{
			get { return now_table; }
		}

		public UsrLoginBonusItem Bonus
		{
			get { return bonus; }
		}

		public string BeginDay
		{
			get { return begin_day; }
		}

		public string EndDay
		{
			get { return end_day; }
		}

		public string TitlePlateImg
		{
			get { return title_plate_img; }
		}

		public string StampBgImg
		{
			get { return stamp_bg_img; }
		}

		static UsrLoginBonusData table(Dictionary<string, object> json, string key)
		{
			Dictionary<string, object> obj = json.ContainsKey(key) ? json[key] as Dictionary<string, object> : null;
			return obj != null ? new UsrLoginBonusData(obj) : null;
		}

		public void loadJson(Dictionary<string, object> json)
		{
			continuity_bonus = table(json, "continuity");
			total_bonus = table(json, "total");
			if (json.ContainsKey("special") && json["special"] != null)
			{
				special_bonus = new List<UsrLoginBonusData>();
				foreach (object obj in (List<object>)json["special"])
				{
					special_bonus.Add(new UsrLoginBonusData(obj as Dictionary<string, object>));
				}
			}
			special_table_num = JsonValue.get<int>(json, "special_table_num", special_bonus != null ? special_bonus.Count : 0);
			friend_num = JsonValue.get<int>(json, "friend_num", friend_num);
			other_num = JsonValue.get<int>(json, "other_num", other_num);
			total_point = JsonValue.get<int>(json, "total_point", total_point);

			name = JsonValue.get<string>(json, "name", name);
			day = JsonValue.get<int>(json, "day", day);
			if (json.ContainsKey("table") && json["table"] != null)
			{
				foreach (object obj in (List<object>)json["table"])
				{
					now_table.Add(new UsrLoginBonusItem(obj as Dictionary<string, object>));
				}
			}
			// Today's reward is the table's entry for today.
			bonus = now_table.Find(item => item.Day == day);
			begin_day = JsonValue.get<string>(json, "begin_day", begin_day);
			end_day = JsonValue.get<string>(json, "end_day", end_day);
			title_plate_img = JsonValue.get<string>(json, "title_plate_img", title_plate_img);
			stamp_bg_img = JsonValue.get<string>(json, "stamp_bg_img", stamp_bg_img);
		}
	}
}
