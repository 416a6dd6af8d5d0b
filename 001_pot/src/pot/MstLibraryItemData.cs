using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The battle items by kind.
	/// </summary>
	public class MstLibraryItemData
	{
		private List<MstItemData> data = new List<MstItemData>();

		public MstLibraryItemData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		// Null for a kind that is no battle item.
		public MstItemData Get(ItemKind kind)
		{
			return data.Find(a => a.Kind == kind);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstItemData(obj as Dictionary<string, object>));
			}
		}
	}
}
