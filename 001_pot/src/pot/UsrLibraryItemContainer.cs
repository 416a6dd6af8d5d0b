using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A list of items, as a reply names them under one key.
	/// </summary>
	public class UsrLibraryItemContainer
	{
		private List<UsrItemContainer> data = new List<UsrItemContainer>();

		// The items under key; none when the reply lacks it.
		public UsrLibraryItemContainer(Dictionary<string, object> json, string key)
		{
			List<object> list = json != null && json.ContainsKey(key) ? json[key] as List<object> : null;
			if (list != null)
			{
				foreach (object obj in list)
				{
					data.Add(new UsrItemContainer(obj as Dictionary<string, object>));
				}
			}
		}

		public List<UsrItemContainer> Data
		{
			get { return data; }
		}
	}
}
