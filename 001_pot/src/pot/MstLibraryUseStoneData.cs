/*
 * Reads the "items" rows into MstUseStoneData objects and finds the cost row of a stone use type
 * by linear search.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// What each use of stones costs.
	/// </summary>
	public class MstLibraryUseStoneData
	{
		private List<MstUseStoneData> data = new List<MstUseStoneData>();

		public MstLibraryUseStoneData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstUseStoneData Get(UseStoneType type)
		{
			// The first match wins, and null comes back when no row has the type.
			return data.Find(a => a.Type == type);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstUseStoneData(obj as Dictionary<string, object>));
			}
		}
	}
}
