/*
 * Keeps a class-change reply's unit twice: as it was from "before" and as it became from "after".
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A unit before and after its class change.
	/// </summary>
	public class UsrClassChangeResult
	{
		private UsrUnitData before_unit;
		private UsrUnitData after_unit;

		public UsrClassChangeResult(Dictionary<string, object> json)
		{
			// Indexing throws if the reply lacks either key.
			before_unit = new UsrUnitData(json["before"] as Dictionary<string, object>);
			after_unit = new UsrUnitData(json["after"] as Dictionary<string, object>);
		}

		public UsrUnitData BeforeUnitData
		{
			get { return before_unit; }
		}

		public UsrUnitData AfterUnitData
		{
			get { return after_unit; }
		}
	}
}
