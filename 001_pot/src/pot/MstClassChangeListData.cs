/*
 * Holds one class change material read from a JSON object: loadJson fills kind, name and res_name,
 * and each keeps its current value when its key is missing or unreadable. GetValueEnum shows a
 * material's Name through the library.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A class change material: its name and its card's resource.
	/// </summary>
	public class MstClassChangeListData
	{
		private CC_Material kind;
		private string name;
		private string res_name;

		public MstClassChangeListData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public CC_Material Kind
		{
			get { return kind; }
		}

		public string Name
		{
			get { return name; }
		}

		public string ResName
		{
			get { return res_name; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.kind = JsonValue.get<CC_Material>(json, "kind", this.kind);
			this.name = JsonValue.get<string>(json, "name", this.name);
			this.res_name = JsonValue.get<string>(json, "res_name", this.res_name);
		}
	}
}
