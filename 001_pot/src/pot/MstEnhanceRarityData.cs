using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The coin rate of enhancing a unit of a rarity.
	/// </summary>
	public class MstEnhanceRarityData
	{
		private RarityKind rarity;
		private float rate_coin;

		public MstEnhanceRarityData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public RarityKind Rarity
		{
			get { return rarity; }
		}

		public float RateCoin
		{
			get { return rate_coin; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.rarity = JsonValue.get<RarityKind>(json, "rarity", this.rarity);
			this.rate_coin = JsonValue.get<float>(json, "rate_coin", this.rate_coin);
		}
	}
}
