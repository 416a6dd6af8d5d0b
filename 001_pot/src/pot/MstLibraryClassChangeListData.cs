/*
 * Reads the rows of the "items" list into MstClassChangeListData objects and finds one by material
 * kind with a linear search.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The class change materials by kind.
	/// </summary>
	public class MstLibraryClassChangeListData
	{
		private List<MstClassChangeListData> data = new List<MstClassChangeListData>();

		public MstLibraryClassChangeListData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstClassChangeListData Get(CC_Material kind)
		{
			// Returns the first row of that kind, or null if there is none.
			return data.Find(a => a.Kind == kind);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstClassChangeListData(obj as Dictionary<string, object>));
			}
		}
	}
}
