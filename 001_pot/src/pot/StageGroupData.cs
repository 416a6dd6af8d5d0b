using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A stage of a quest sheet: its maps in their order (the first one, HeaderData, names the
	/// stage's sheet and sprites) and the scene sprites that the stage select shows.
	/// </summary>
	public class StageGroupData
	{
		private string scene_name;
		private string sceneobj_name;
		private List<MstStageManagementData> data = new List<MstStageManagementData>();

		public StageGroupData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public List<MstStageManagementData> Data
		{
			get { return data; }
		}

		public MstStageManagementData HeaderData
		{
			get { return data[0]; }
		}

		public int MapCount
		{
			get { return data.Count; }
		}

		public int SheetId
		{
			get { return HeaderData.SheetId; }
		}

		public int StageNumber
		{
			get { return MstData.ReferenceMapIdConvertStageNumber(HeaderData.ReferenceMapID); }
		}

		// The quest stage that the maps belong to.
		public int StageID
		{
			get { return HeaderData.StageId; }
		}

		public string SceneName
		{
			get { return scene_name; }
		}

		public string SceneobjName
		{
			get { return sceneobj_name; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.scene_name = JsonValue.get<string>(json, "scene_name", this.scene_name);
			this.sceneobj_name = JsonValue.get<string>(json, "sceneobj_name", this.sceneobj_name);
			foreach (object obj in JsonValue.get<List<object>>(json, "maps", new List<object>()))
			{
				data.Add(new MstStageManagementData(obj as Dictionary<string, object>));
			}
		}
	}
}
