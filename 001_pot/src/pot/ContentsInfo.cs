using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The contents that the server offers: the zip's name, its length in bytes and its version.
	/// </summary>
	public class ContentsInfo
	{
		private string name;
		private int length;
		private int version;

		public ContentsInfo(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public string Name
		{
			get { return name; }
		}

		public int Length
		{
			get { return length; }
		}

		public string VersionString
		{
			get { return version.ToString(); }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			name = JsonValue.get<string>(json, "name", this.name);
			length = JsonValue.get<int>(json, "length", this.length);
			version = JsonValue.get<int>(json, "version", this.version);
		}
	}
}
