/*
 * One ranking entry: player ID, score value, position, name, rank and an optional puppet unit,
 * read from a JSON dictionary and written back under the same keys.
 */
using System.Collections.Generic;
using System.Text;

namespace pot
{
	public class UsrRankingInfo
	{
		//プレイヤーID
		private long player_id = Env.PlayerID;
		//値
		private int value;
		//ランキング
		private int ranking;
		//プレイヤー名
		private string name;
		//ランク
		private int rank;
		//人形情報
		private UsrUnitData puppet;

		public UsrRankingInfo()
		{

		}

		public UsrRankingInfo(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		// プレイヤーID
		public long PlayerID
		{
			get { return player_id; }
		}

		//値
		public int Value
		{
			get { return value; }
		}

		//ランキング
		public int Ranking
		{
			get { return ranking; }
		}

		//プレイヤー名
		public string Name
		{
			get { return name; }
		}

		//ランク
		public int Rank
		{
			get { return rank; }
		}

		//人形情報
		public UsrUnitData Puppet
		{
			get { return puppet; }
		}

		public void loadJson(Dictionary<string, object> json)
		{

			player_id = JsonValue.get<long>(json, "player_id", player_id);

			value = JsonValue.get<int>(json, "value", value);

			ranking = JsonValue.get<int>(json, "ranking", ranking);

			name = JsonValue.get<string>(json, "name", name);

			rank = JsonValue.get<int>(json, "rank", rank);

			// The puppet is parsed only when the key exists; the dictionary cast yields null for
			// any value of another type.
			if (json.ContainsKey("puppet"))
			{
				puppet = new UsrUnitData(json["puppet"] as Dictionary<string, object>);
			}
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("{");

			//プレイヤーID
			sb.Append(JsonValue.encode("player_id", player_id));
			sb.Append(",");

			//値
			sb.Append(JsonValue.encode("value", value));
			sb.Append(",");

			//ランキング
			sb.Append(JsonValue.encode("ranking", ranking));
			sb.Append(",");

			//プレイヤー名
			sb.Append(JsonValue.encode("name", name));
			sb.Append(",");

			//ランク
			sb.Append(JsonValue.encode("rank", rank));

			//人形情報
			if (puppet != null)
			{
				// The puppet follows rank with its own leading comma, so the separator appears
				// only when the puppet is written.
				sb.AppendFormat(",\"puppet\":{0}", puppet.Json);
			}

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
