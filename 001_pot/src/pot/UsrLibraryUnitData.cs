using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The units that the player owns, as the server lists them.
	/// </summary>
	public class UsrLibraryUnitData
	{
		private List<UsrUnitData> data = new List<UsrUnitData>();

		public UsrLibraryUnitData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public List<UsrUnitData> Data
		{
			get { return data; }
		}

		// Null for a unit that the player doesn't own.
		public UsrUnitData Get(long unit_id)
		{
			return data.Find(obj => obj.UnitID == unit_id);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in (List<object>)json["unit"])
			{
				data.Add(new UsrUnitData(obj as Dictionary<string, object>));
			}
		}
	}
}
