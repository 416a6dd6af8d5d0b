using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A skill of a unit: its kind and what it recovers.
	/// </summary>
	public class MstSkillData
	{
		private int id;
		private string name;
		private SkillType type;
		private int recovery;

		public MstSkillData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int Id
		{
			get { return id; }
		}

		public string SkillName
		{
			get { return name; }
		}

		public SkillType Type
		{
			get { return type; }
		}

		public int Recovery
		{
			get { return recovery; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.id = JsonValue.get<int>(json, "id", this.id);
			this.name = JsonValue.get<string>(json, "name", this.name);
			this.type = JsonValue.get<SkillType>(json, "type", this.type);
			this.recovery = JsonValue.get<int>(json, "recovery", this.recovery);
		}
	}
}
