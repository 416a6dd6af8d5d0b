/*
 * Reads the "items" rows into MstStoreInfoData objects in file order and exposes them as one list.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The stone packs of the store.
	/// </summary>
	public class MstLibraryStoreInfoData
	{
		private List<MstStoreInfoData> data = new List<MstStoreInfoData>();

		public MstLibraryStoreInfoData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public List<MstStoreInfoData> Data
		{
			// Returns the live list, so a caller's changes alter what every later reader sees.
			get { return data; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstStoreInfoData(obj as Dictionary<string, object>));
			}
		}
	}
}
