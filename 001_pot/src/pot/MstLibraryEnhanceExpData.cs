using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The experience that a material unit gives, by rarity and level: a row holds from its level
	/// until the next row of the rarity.
	/// </summary>
	public class MstLibraryEnhanceExpData
	{
		private List<MstEnhanceExpData> data = new List<MstEnhanceExpData>();

		public MstLibraryEnhanceExpData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		// Null below the rarity's first level.
		public MstEnhanceExpData Get(RarityKind rarity, int level)
		{
			MstEnhanceExpData found = null;
			foreach (MstEnhanceExpData row in data)
			{
				if (row.Rarity == rarity && row.Level <= level && (found == null || found.Level < row.Level))
				{
					found = row;
				}
			}
			return found;
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstEnhanceExpData(obj as Dictionary<string, object>));
			}
		}
	}
}
