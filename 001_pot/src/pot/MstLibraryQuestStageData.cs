using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The quest stages in their order, and their maps by map id.
	/// </summary>
	public class MstLibraryQuestStageData
	{
		private List<MstStageData> stage_data = new List<MstStageData>();
		private Dictionary<int, MstMapData> map_data = new Dictionary<int, MstMapData>();

		public MstLibraryQuestStageData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public List<MstStageData> StageData
		{
			get { return stage_data; }
		}

		// Null for a stage that the table leaves out.
		public MstStageData getStage(int stage_id)
		{
			return stage_data.Find(a => a.StageID == stage_id);
		}

		// Null for a map that the table leaves out.
		public MstMapData getMap(int map_id)
		{
			MstMapData map;
			return map_data.TryGetValue(map_id, out map) ? map : null;
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				MstStageData stage = new MstStageData(obj as Dictionary<string, object>);
				stage_data.Add(stage);
				foreach (MstMapData map in stage.MapData)
				{
					map_data.Add(map.MapID, map);
				}
			}
		}
	}
}
