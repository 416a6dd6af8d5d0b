using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// An upper limit of the player's values. As text it is the limit, so its length is the
	/// number of digits that a counter shows.
	/// </summary>
	public class MstLimitData
	{
		private LimitType kind;
		private int value;

		public MstLimitData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public LimitType Kind
		{
			get { return kind; }
		}

		public int LimitValue
		{
			get { return value; }
		}

		public override string ToString()
		{
			return value.ToString();
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.kind = JsonValue.get<LimitType>(json, "kind", this.kind);
			this.value = JsonValue.get<int>(json, "value", this.value);
		}
	}
}
