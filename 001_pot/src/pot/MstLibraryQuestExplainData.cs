/*
 * Maps a map id and attribute to a text key, built from the "items" rows and read by a
 * two-argument indexer.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The key of the text that explains a map to a player of an attribute.
	/// </summary>
	public class MstLibraryQuestExplainData
	{
		private Dictionary<int, Dictionary<CharaAttributeKind, string>> data = new Dictionary<int, Dictionary<CharaAttributeKind, string>>();

		public MstLibraryQuestExplainData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public string this[int map_id, CharaAttributeKind zokusei]
		{
			// Throws KeyNotFoundException if the map or the attribute has no row.
			get { return data[map_id][zokusei]; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				Dictionary<string, object> row = obj as Dictionary<string, object>;
				int map_id = JsonValue.get<int>(row, "map_id", 0);
				// The inner dictionary is created on a map's first row, so two attributes of map 5
				// share data[5]; a repeated map and attribute pair throws on Add.
				if (!data.ContainsKey(map_id))
				{
					data.Add(map_id, new Dictionary<CharaAttributeKind, string>());
				}
				data[map_id].Add(JsonValue.get<CharaAttributeKind>(row, "zokusei", CharaAttributeKind._none_), JsonValue.get<string>(row, "text", null));
			}
		}
	}
}
