using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// How a status of a unit grows with its level: the factor at level 1 (min) rises evenly to
	/// the factor at the unit's max level (max).
	/// </summary>
	public class MstCurveData
	{
		private float min = 1.0f;
		private float max = 1.0f;
		private int max_level;

		public MstCurveData(Dictionary<string, object> json, int max_level)
		{
			this.max_level = max_level;
			loadJson(json);
		}

		public float getLevelSpanValue(int level)
		{
			if (max_level <= 1)
			{
				return min;
			}
			return min + (max - min) * (level - 1) / (max_level - 1);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.min = JsonValue.get<float>(json, "min", this.min);
			this.max = JsonValue.get<float>(json, "max", this.max);
		}
	}
}
