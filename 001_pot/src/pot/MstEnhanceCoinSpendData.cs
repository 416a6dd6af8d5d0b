using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The coins that enhancing a unit costs from a level on.
	/// </summary>
	public class MstEnhanceCoinSpendData
	{
		private int level;
		private float base_coin;

		public MstEnhanceCoinSpendData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int Level
		{
			get { return level; }
		}

		public float BaseCoin
		{
			get { return base_coin; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.level = JsonValue.get<int>(json, "level", this.level);
			this.base_coin = JsonValue.get<float>(json, "base_coin", this.base_coin);
		}
	}
}
