using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The units by id; null for an id that the table leaves out.
	/// </summary>
	public class MstLibraryUnitData
	{
		private Dictionary<int, MstUnitData> data = new Dictionary<int, MstUnitData>();

		public MstLibraryUnitData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstUnitData Get(int mst_id)
		{
			MstUnitData unit;
			return data.TryGetValue(mst_id, out unit) ? unit : null;
		}

		public bool Contains(int mst_id)
		{
			return data.ContainsKey(mst_id);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				MstUnitData unit = new MstUnitData(obj as Dictionary<string, object>);
				data.Add(unit.Id, unit);
			}
		}
	}
}
