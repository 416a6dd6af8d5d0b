/*
 * Holds a ranking result: the player's own entry and a list of others. Each is a UsrRankingInfo
 * parsed from the "player" object and "list" array of a JSON dictionary, and toJson writes the
 * same two keys back.
 */
using System.Collections.Generic;
using System.Text;

namespace pot
{
	public class UsrRankingData
	{
		//自分のランキング情報
		private UsrRankingInfo player = new UsrRankingInfo();
		//ランキング一覧
		private List<UsrRankingInfo> list = new List<UsrRankingInfo>();

		public UsrRankingData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		//自分のランキング情報
		public UsrRankingInfo RankingSelf
		{
			get { return player; }
		}

		//ランキング一覧
		public List<UsrRankingInfo> RankingList
		{
			get { return list; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			// A null dictionary or a missing or null key leaves the defaults in place: an empty
			// list and a default UsrRankingInfo carrying Env.PlayerID.
			if (json != null)
			{
				if (json.ContainsKey("player") && json["player"] != null)
				{
					player = new UsrRankingInfo(json["player"] as Dictionary<string, object>);
				}

				if (json.ContainsKey("list") && json["list"] != null)
				{
					List<object> data_list = (List<object>)json["list"];

					foreach (Dictionary<string, object> data_dic in data_list)
					{
						// Entries are appended, so loading twice keeps the earlier list.
						list.Add(new UsrRankingInfo(data_dic));
					}
				}
			}
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("{");

			//自分のランキング情報
			sb.AppendFormat("\"player\":{0},", player.Json);

			//ランキング一覧
			sb.Append("\"list\":[");
			bool isFirst = true;
			foreach (UsrRankingInfo info in list)
			{
				if (isFirst == false)
				{
					sb.Append(",");
				}

				sb.AppendLine(info.toJson());

				isFirst = false;
			}
			sb.Append("]");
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
