/*
 * Reads the "items" rows into MstDollTypeData objects and finds the one for a doll attack type by
 * linear search.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// What each doll type does in battle.
	/// </summary>
	public class MstLibraryDollTypeData
	{
		private List<MstDollTypeData> data = new List<MstDollTypeData>();

		public MstLibraryDollTypeData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstDollTypeData Get(DollAttackType type)
		{
			// The first match wins, and null comes back when no row has the type.
			return data.Find(a => a.Type == type);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstDollTypeData(obj as Dictionary<string, object>));
			}
		}
	}
}
