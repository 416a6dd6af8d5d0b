using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The coins that the class change of a unit of a rarity costs.
	/// </summary>
	public class MstClassChangeCoinData
	{
		private RarityKind rarity;
		private int coin;

		public MstClassChangeCoinData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public RarityKind Rarity
		{
			get { return rarity; }
		}

		public int Coin
		{
			get { return coin; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.rarity = JsonValue.get<RarityKind>(json, "rarity", this.rarity);
			this.coin = JsonValue.get<int>(json, "coin", this.coin);
		}
	}
}
