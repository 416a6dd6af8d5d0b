using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// Experience of a unit of a rarity at a level: what it needs to the next level (the levelup
	/// table), or what it gives as a material from that level on (the enhance table).
	/// </summary>
	public class MstEnhanceExpData
	{
		private RarityKind rarity;
		private int level;
		private int exp;

		public MstEnhanceExpData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public RarityKind Rarity
		{
			get { return rarity; }
		}

		public int Level
		{
			get { return level; }
		}

		public int Exp
		{
			get { return exp; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.rarity = JsonValue.get<RarityKind>(json, "rarity", this.rarity);
			this.level = JsonValue.get<int>(json, "level", this.level);
			this.exp = JsonValue.get<int>(json, "exp", this.exp);
		}
	}
}
