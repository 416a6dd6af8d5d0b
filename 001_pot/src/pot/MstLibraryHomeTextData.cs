using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The page texts of the home menu book by key.
	/// </summary>
	public class MstLibraryHomeTextData
	{
		private List<MstHomeTextData> data = new List<MstHomeTextData>();

		public MstLibraryHomeTextData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public MstHomeTextData Get(string key)
		{
			return data.Find(a => a.Key == key);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstHomeTextData(obj as Dictionary<string, object>));
			}
		}
	}
}
