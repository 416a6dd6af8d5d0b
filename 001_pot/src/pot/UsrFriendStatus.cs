using System;
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// Another player as this player sees them: name, rank, leader unit, last login and how the
	/// two stand (friend, request pending or none).
	/// </summary>
	public class UsrFriendStatus
	{
		//	プレイヤーID							player_id
		private long player_id;
		//	プレイヤー名							name
		private string name = "";
		//	ランク							rank
		private int rank = 1;
		//	最終ログイン						last_login
		private DateTime last_login;
		//	フレンド状態						friend_status
		private FriendStatus friend_status;
		//	リーダーユニット					unit
		private UsrUnitData unit;

		public UsrFriendStatus()
		{
		}

		public UsrFriendStatus(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public long PlayerID
		{
			get { return player_id; }
			set { player_id = value; }
		}

		public string PlayerName
		{
			get { return name; }
			set { name = value; }
		}

		public int Rank
		{
			get { return rank; }
		}

		public DateTime LastLogin
		{
			get { return last_login; }
			set { last_login = value; }
		}

		public FriendStatus FriendStatus
		{
			get { return friend_status; }
		}

		public UsrUnitData Unit
		{
			get { return unit; }
			set { unit = value; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			player_id = JsonValue.get<long>(json, "player_id", player_id);
			name = JsonValue.get<string>(json, "name", name);
			rank = JsonValue.get<int>(json, "rank", rank);
			last_login = JsonValue.get<DateTime>(json, "last_login", last_login);
			friend_status = JsonValue.get<FriendStatus>(json, "friend_status", friend_status);
			if (json.ContainsKey("unit") && json["unit"] != null)
			{
				unit = new UsrUnitData(json["unit"] as Dictionary<string, object>);
			}
		}
	}
}
