/*
 * Holds a list of player status records built from the "data" array of a parsed JSON dictionary
 * and writes them back as a {"data":[...]} string. Lookup by player ID goes through a private
 * indexer, which the single-player toJson overload uses.
 */
using System.Collections.Generic;
using System.Text;

namespace pot
{
	public class UsrLibraryPlayerStatusData
	{
		//	プレイヤー情報一覧
		private List<UsrPlayerStatusData> data = new List<UsrPlayerStatusData>();




		public UsrLibraryPlayerStatusData(Dictionary<string, object> json)
		{
			loadJson(json);
		}


		public List<UsrPlayerStatusData> Data
		{
			get { return data; }
		}

		//	指定プレイヤーの情報
		private UsrPlayerStatusData this[long player_id]
		{
			get
			{
				return data.Find(obj => obj.PlayerID == player_id);
			}
		}

		public void loadJson(Dictionary<string, object> json)
		{
			// Each element is cast to a dictionary and appended, so calling loadJson again keeps
			// the earlier entries.
			List<object> data_list = (List<object>)json["data"];

			foreach (Dictionary<string, object> data_dic in data_list)
			{
				data.Add(new UsrPlayerStatusData(data_dic));
			}
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("{");

			sb.Append("\"data\":[");
			bool isFirst = true;
			foreach (var status in data)
			{
				if (isFirst == false)
				{
					sb.Append(",");
				}

				sb.AppendLine(status.toJson());

				isFirst = false;
			}
			sb.Append("]");
			sb.Append("}");

			return sb.ToString();
		}

		public string toJson(long player_id)
		{

			return this[player_id].toJson();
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
