using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The news that the server posts.
	/// </summary>
	public class UsrInfomation
	{
		private string text = "";

		public UsrInfomation(Dictionary<string, object> json)
		{
			text = JsonValue.get<string>(json, "text", text);
		}

		public string Text
		{
			get { return text; }
		}
	}
}
