/*
 * One row of the enhance coin coefficient table, filled from a parsed JSON object when constructed
 * and then read through two getters.
 */
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The coins per point of experience of an enhancement.
	/// </summary>
	public class MstEnhanceCoinCoefficientData
	{
		private EnhanceCoinCoefficientKind kind;
		private float base_coin;

		public MstEnhanceCoinCoefficientData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public EnhanceCoinCoefficientKind Kind
		{
			get { return kind; }
		}

		public float BaseCoin
		{
			get { return base_coin; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			// The kind is what MstLibraryEnhanceCoinCoefficientData.Get matches on, and the first
			// loaded row of a kind wins.
			this.kind = JsonValue.get<EnhanceCoinCoefficientKind>(json, "kind", this.kind);
			this.base_coin = JsonValue.get<float>(json, "base_coin", this.base_coin);
		}
	}
}
