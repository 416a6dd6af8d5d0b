using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// One reward of a login bonus table, and the day that it is given on.
	/// </summary>
	public class UsrLoginBonusItem : UsrItemContainer
	{
		//	日数								day
		private int day;

		public UsrLoginBonusItem(Dictionary<string, object> json) : base(json)
		{
			day = JsonValue.get<int>(json, "day", day);
		}

		public int Day
		{
			get { return day; }
		}
	}
}
