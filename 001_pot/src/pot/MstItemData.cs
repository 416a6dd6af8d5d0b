using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A battle item: its kind, what it is used on and the skill that it works by.
	/// </summary>
	public class MstItemData
	{
		private ItemKind kind;
		private ItemTarget target;
		private int skill_id;

		public MstItemData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public ItemKind Kind
		{
			get { return kind; }
		}

		public ItemTarget Target
		{
			get { return target; }
		}

		public int SkillId
		{
			get { return skill_id; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.kind = JsonValue.get<ItemKind>(json, "kind", this.kind);
			this.target = JsonValue.get<ItemTarget>(json, "target", this.target);
			this.skill_id = JsonValue.get<int>(json, "skill_id", this.skill_id);
		}
	}
}
