/*
 * Reads the "items" rows into MstEnhanceRarityData objects and finds the coin rate row of a rarity
 * by linear search.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The coin rates of enhancing by rarity.
	/// </summary>
	public class MstLibraryEnhanceRarityData
	{
		private List<MstEnhanceRarityData> data = new List<MstEnhanceRarityData>();

		public MstLibraryEnhanceRarityData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstEnhanceRarityData Get(RarityKind rarity)
		{
			return data.Find(a => a.Rarity == rarity);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			// A missing "items" key throws KeyNotFoundException, and a non-list value makes this
			// loop throw NullReferenceException.
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstEnhanceRarityData(obj as Dictionary<string, object>));
			}
		}
	}
}
