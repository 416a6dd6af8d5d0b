using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// An enemy of a map: its unit and its level.
	/// </summary>
	public class MstMapEncountData
	{
		private int mst_id;
		private int min;

		public MstMapEncountData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int MstID
		{
			get { return mst_id; }
		}

		public int Min
		{
			get { return min; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.mst_id = JsonValue.get<int>(json, "mst_id", this.mst_id);
			this.min = JsonValue.get<int>(json, "min", this.min);
		}
	}
}
