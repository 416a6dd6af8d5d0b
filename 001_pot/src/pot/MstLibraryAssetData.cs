using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The asset bundles of the installed contents: each bundle's file under Env.StoragePath by
	/// its name, and the contents' version.
	/// </summary>
	public class MstLibraryAssetData
	{
		private Dictionary<string, string> data = new Dictionary<string, string>();
		private string version;

		public MstLibraryAssetData(List<object> json, string version)
		{
			this.version = version;
			loadJson(json);
		}

		// The bundle's file, relative to the contents.
		public string this[string name]
		{
			get { return data[name]; }
		}

		public bool contains(string name)
		{
			return data.ContainsKey(name);
		}

		public string VersionString
		{
			get { return version; }
		}

		public int Version
		{
			get { return int.Parse(version); }
		}

		public void loadJson(List<object> json)
		{
			foreach (object obj in json)
			{
				Dictionary<string, object> row = obj as Dictionary<string, object>;
				data.Add(JsonValue.get<string>(row, "name", null), JsonValue.get<string>(row, "file", null));
			}
		}
	}
}
