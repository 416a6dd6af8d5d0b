using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The player's picture book: every master unit that the player has owned, by master id.
	/// </summary>
	public class UsrBookData
	{
		private Dictionary<int, UsrBookUnitData> data = new Dictionary<int, UsrBookUnitData>();

		public UsrBookData(Dictionary<string, object> json)
		{
			foreach (object id in (List<object>)json["book"])
			{
				int mst_id = System.Convert.ToInt32(id);
				data[mst_id] = new UsrBookUnitData(mst_id);
			}
		}

		public Dictionary<int, UsrBookUnitData> Data
		{
			get { return data; }
		}
	}
}
