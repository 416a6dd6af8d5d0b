/*
 * Reads a quest stage from a parsed JSON object: its id, its title, and one MstMapData for each
 * entry of its "maps" list, kept in that list's order.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A quest stage and its maps, in their order.
	/// </summary>
	public class MstStageData
	{
		private int stage_id;
		private string title;
		private List<MstMapData> map_data = new List<MstMapData>();

		public MstStageData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int StageID
		{
			get { return stage_id; }
		}

		public string Title
		{
			get { return title; }
		}

		public List<MstMapData> MapData
		{
			get { return map_data; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.stage_id = JsonValue.get<int>(json, "stage_id", this.stage_id);
			this.title = JsonValue.get<string>(json, "title", this.title);
			// Without a "maps" key the list stays empty, never null; new maps are appended after
			// any already held.
			foreach (object obj in JsonValue.get<List<object>>(json, "maps", new List<object>()))
			{
				map_data.Add(new MstMapData(obj as Dictionary<string, object>));
			}
		}
	}
}
