/*
 * Loads every row of the "items" list into MstClassChangeCoinData objects and looks one up by
 * rarity with a linear search.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The coins of a class change by rarity.
	/// </summary>
	public class MstLibraryClassChangeCoinData
	{
		private List<MstClassChangeCoinData> data = new List<MstClassChangeCoinData>();

		public MstLibraryClassChangeCoinData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstClassChangeCoinData Get(RarityKind rarity)
		{
			// List.Find gives the first row of the rarity, or null when none matches.
			return data.Find(a => a.Rarity == rarity);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstClassChangeCoinData(obj as Dictionary<string, object>));
			}
		}
	}
}
