using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The player's mailbox.
	/// </summary>
	public class UsrLibraryMailData
	{
		private List<UsrMailData> data = new List<UsrMailData>();

		public UsrLibraryMailData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public List<UsrMailData> Data
		{
			get { return data; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in (List<object>)json["mail"])
			{
				data.Add(new UsrMailData(obj as Dictionary<string, object>));
			}
		}
	}
}
