/*
 * Records one map's state for a player: achievement flags plus open, play and clear times, where
 * DateTime.MinValue means it has not happened yet. Clear judges by the achievement flags,
 * isCleared by the clear time, and isNew by the play time. The sheet, stage and map numbers are
 * decoded from MapID through MstData.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace pot
{
	public class UsrStageClearData
	{
		//	サブ達成条件
		private const EAchievement SUB_ACHIEVEMENTS = EAchievement.ACHEVEMENT_SUB1 | EAchievement.ACHEVEMENT_SUB2;

		//	プレイヤーID
		private long player_id;
		//	マップID
		private int map_id;
		//	達成条件
		private EAchievement achievements;
		//	開放日時
		private DateTime open_date = DateTime.MinValue;
		//	プレイ日時
		private DateTime play_date = DateTime.MinValue;
		//	クリア日時
		private DateTime clear_date = DateTime.MinValue;

		public UsrStageClearData()
		{

		}

		public UsrStageClearData(long player_id, int map_id, DateTime open_date)
		{
			this.player_id = player_id;
			this.map_id = map_id;
			achievements = EAchievement._none_;
			this.open_date = open_date;
			clear_date = DateTime.MinValue;
		}

		public UsrStageClearData(long player_id, int map_id, DateTime open_date, DateTime clear_date)
		{
			this.player_id = player_id;
			this.map_id = map_id;
			achievements = EAchievement._none_;
			this.open_date = open_date;
			this.clear_date = clear_date;
		}

		public UsrStageClearData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		//	プレイヤーID
		public long PlayerID
		{
			get { return player_id; }
		}

		//	マップID
		public int MapID
		{
			get
			{
				//	3000以下ならゲームマップIDに加工
				if (map_id <= 3000)
				{
					// Reading MapID rewrites the field: 1500 becomes 1001500, and later reads
					// return that unchanged. toJson writes the field directly, so its output
					// depends on whether MapID was read first.
					map_id += 1000000;
				}
				return map_id;
			}
		}

		//	達成条件
		public EAchievement Achievements
		{
			get { return achievements; }
		}

		//	開放日時
		public DateTime OpenDate
		{
			get { return open_date; }
		}

		//	クリア日時
		public DateTime ClearDate
		{
			get { return clear_date; }
		}

		//	プレイ日時
		public DateTime PlayDate
		{
			get { return play_date; }
			set { play_date = value; }
		}

		//	シートID
		public int SheetId
		{
			get { return MstData.ReferenceMapIdConvertSheetNumber(MapID); }
		}

		//	ステージ番号
		public int StageNumber
		{
			get { return MstData.ReferenceMapIdConvertStageNumber(MapID); }
		}

		//	マップ番号
		public int MapNumber
		{
			get { return MstData.ReferenceMapIdConvertMapNumber(MapID); }
		}

		//	達成条件があればクリア
		public bool Clear
		{
			get { return achievements != EAchievement._none_; }
		}

		//	クリア情報を登録
		public void clear(DateTime clear_date, EAchievement achievements)
		{
			// The clear time is updated on every call, even when the flags are left unchanged.
			this.clear_date = clear_date;

			//	全達成済みなら更新しない
			if (this.achievements == EAchievement.ACHEVEMENT_ALL)
			{
				return;
			}

			// Incoming flags replace rather than merge: any sub bit in them wins, e.g. stored SUB1
			// and incoming SUB2 leaves SUB2.
			if ((achievements & SUB_ACHIEVEMENTS) != 0)
			{
				this.achievements = achievements;
			}

			// Incoming flags without sub bits only land if the stored ones have none, so a stored
			// SUB1 is kept against a plain clear.
			if ((this.achievements & SUB_ACHIEVEMENTS) == 0)
			{
				this.achievements = achievements;
			}
		}

		public void loadJson(Dictionary<string, object> json)
		{
			//	マップID
			map_id = JsonValue.get<int>(json, "map_id", map_id);

			//	達成条件
			achievements = JsonValue.get<EAchievement>(json, "achievement", achievements);

			//	開放日時
			open_date = JsonValue.get<DateTime>(json, "date_open", open_date);

			//	クリア日時
			clear_date = JsonValue.get<DateTime>(json, "date_clear", clear_date);
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("{");

			sb.AppendFormat("\"map_id\":{0},", map_id);
			sb.AppendFormat("\"achievement\":{0},", (int)achievements);
			sb.AppendFormat("\"date_open\":\"{0}\",", open_date.ToString("yyy-MM-dd HH:mm:ss"));
			sb.AppendFormat("\"date_clear\":\"{0}\"", clear_date.ToString("yyy-MM-dd HH:mm:ss"));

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

		//	まだプレイしていないか
		public bool isNew
		{
			get { return play_date == DateTime.MinValue; }
		}

		//	クリア済みか
		public bool isCleared
		{
			get { return clear_date != DateTime.MinValue; }
			set
			{
				// The assigned value is ignored: any assignment to an uncleared record stamps the
				// current time, and a cleared one is left alone.
				if (isCleared == false)
				{
					clear_date = ui_root.instance.GetNowTime();
				}
			}
		}
	}
}
