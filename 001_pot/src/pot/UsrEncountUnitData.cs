using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// One enemy that a game may bring on, with the encounter group (a wave or a summoner's
	/// tag) that it belongs to.
	/// </summary>
	public class UsrEncountUnitData
	{
		//	グループ							group
		private string group = "";
		//	ユニット							unit
		private UsrUnitData unit_data;

		public UsrEncountUnitData(Dictionary<string, object> json)
		{
			group = JsonValue.get<string>(json, "group", group);
			unit_data = new UsrUnitData(json["unit"] as Dictionary<string, object>);
		}

		public string EncountGroupTag
		{
			get { return group; }
		}

		public UsrUnitData UnitData
		{
			get { return unit_data; }
		}
	}
}
