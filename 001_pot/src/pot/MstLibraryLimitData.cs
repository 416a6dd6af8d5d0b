/*
 * Builds the player's upper limits from the JSON "items" rows, and Get finds one by a linear
 * search: the first row of that kind, or null when none matches.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The upper limits of the player's values by kind.
	/// </summary>
	public class MstLibraryLimitData
	{
		private List<MstLimitData> data = new List<MstLimitData>();

		public MstLibraryLimitData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstLimitData Get(LimitType kind)
		{
			return data.Find(a => a.Kind == kind);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			// A missing "items" key throws KeyNotFoundException.
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstLimitData(obj as Dictionary<string, object>));
			}
		}
	}
}
