using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The experience that a unit of a rarity needs from a level to the next.
	/// </summary>
	public class MstEnhanceLevelupExpData
	{
		private RarityKind rarity;
		private int level;
		private int exp;

		public MstEnhanceLevelupExpData(Dictionary<string, object> json)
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
