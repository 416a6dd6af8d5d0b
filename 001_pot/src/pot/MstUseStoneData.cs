/*
 * Reads from a parsed JSON object the kind of stone use and how many stones it spends.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The stones that a use of them costs.
	/// </summary>
	public class MstUseStoneData
	{
		private UseStoneType type;
		private int spend_value;

		public MstUseStoneData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public UseStoneType Type
		{
			get { return type; }
		}

		public int SpendValue
		{
			get { return spend_value; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			// An absent key keeps the field's current value, zero or the enum's default.
			this.type = JsonValue.get<UseStoneType>(json, "type", this.type);
			this.spend_value = JsonValue.get<int>(json, "spend_value", this.spend_value);
		}
	}
}
