using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The coins that enhancing costs by the level of the unit: a row holds from its level until
	/// the next row.
	/// </summary>
	public class MstLibraryEnhanceCoinSpendData
	{
		private List<MstEnhanceCoinSpendData> data = new List<MstEnhanceCoinSpendData>();

		public MstLibraryEnhanceCoinSpendData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		// Null below the first level.
		public MstEnhanceCoinSpendData Get(int level)
		{
			MstEnhanceCoinSpendData found = null;
			foreach (MstEnhanceCoinSpendData row in data)
			{
				if (row.Level <= level && (found == null || found.Level < row.Level))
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
				data.Add(new MstEnhanceCoinSpendData(obj as Dictionary<string, object>));
			}
		}
	}
}
