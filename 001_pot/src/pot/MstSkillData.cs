using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A skill of a unit (or of a battle item): its kind, what it recovers, and in battle its power
	/// (a rate of the user's status, or the cost or damage that it gives), the cells around the
	/// user that it reaches, how many seconds its effect lasts (0 for good) and the orbs it takes.
	/// </summary>
	public class MstSkillData
	{
		private int id;
		private string name;
		private SkillType type;
		private int recovery;
		private float power;
		private float range;
		private float time;
		private int orb = 1;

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

		public float Power
		{
			get { return power; }
		}

		public float Range
		{
			get { return range; }
		}

		public float Time
		{
			get { return time; }
		}

		public int Orb
		{
			get { return orb; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.id = JsonValue.get<int>(json, "id", this.id);
			this.name = JsonValue.get<string>(json, "name", this.name);
			this.type = JsonValue.get<SkillType>(json, "type", this.type);
			this.recovery = JsonValue.get<int>(json, "recovery", this.recovery);
			this.power = JsonValue.get<float>(json, "power", this.power);
			this.range = JsonValue.get<float>(json, "range", this.range);
			this.time = JsonValue.get<float>(json, "time", this.time);
			this.orb = JsonValue.get<int>(json, "orb", this.orb);
		}
	}
}
