using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The sound effects of the "SE" bundle: each by its number ("61") or by its full name
	/// ("61_魂獲得音").
	/// </summary>
	public class MstLibrarySeData
	{
		private Dictionary<string, string> data = new Dictionary<string, string>();

		public MstLibrarySeData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		// The sound's name in the bundle, or null.
		public string FindSingle(string se_name)
		{
			string name;
			return data.TryGetValue(se_name, out name) ? name : null;
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				Dictionary<string, object> row = obj as Dictionary<string, object>;
				string name = JsonValue.get<string>(row, "name", null);
				data[JsonValue.get<string>(row, "key", name)] = name;
				data[name] = name;
			}
		}
	}
}
