using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// An enemy of a map: its unit and its level (from min to max), the group that brings it on
	/// (the initial enemies, a wave, the wave's boss, or a summoner's), the wave that it comes in,
	/// how many of it come, and for a summoner's enemies the tag of the summoner that calls them.
	/// </summary>
	public class MstMapEncountData
	{
		private int mst_id;
		private int min;
		private int max;
		private EncountGroupTypes group = EncountGroupTypes.wave;
		private int wave;
		private int num = 1;
		private string tag = "";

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

		public int Max
		{
			get { return max; }
		}

		public EncountGroupTypes Group
		{
			get { return group; }
		}

		public int Wave
		{
			get { return wave; }
		}

		public int Num
		{
			get { return num; }
		}

		public string Tag
		{
			get { return tag; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.mst_id = JsonValue.get<int>(json, "mst_id", this.mst_id);
			this.min = JsonValue.get<int>(json, "min", this.min);
			this.max = JsonValue.get<int>(json, "max", this.min);
			this.group = JsonValue.get<EncountGroupTypes>(json, "group", this.group);
			this.wave = JsonValue.get<int>(json, "wave", this.wave);
			this.num = JsonValue.get<int>(json, "num", this.num);
			this.tag = JsonValue.get<string>(json, "tag", this.tag);
		}
	}
}
