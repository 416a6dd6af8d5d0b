using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The experience that a unit needs from each level to the next, by rarity; the rows of a
	/// rarity run up to its max level.
	/// </summary>
	public class MstLibraryEnhanceLevelupExpData
	{
		private List<MstEnhanceExpData> data = new List<MstEnhanceExpData>();

		public MstLibraryEnhanceLevelupExpData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstEnhanceExpData Get(RarityKind rarity, int level)
		{
			return data.Find(a => a.Rarity == rarity && a.Level == level);
		}

		// The experience from level 1 to the max level.
		public int GetTotal(RarityKind rarity)
		{
			int total = 0;
			foreach (MstEnhanceExpData row in data.FindAll(a => a.Rarity == rarity))
			{
				total += row.Exp;
			}
			return total;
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
