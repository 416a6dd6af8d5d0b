/*
 * Holds two integers, damage and cost, read from a JSON dictionary with each field's current value
 * as the third argument of JsonValue.get; it has no serialization.
 */
using System.Collections.Generic;

namespace pot
{
	public class UsrRankingMeData
	{

		//	与え元帥力
		private int damage;
		//	獲得EXP
		private int cost;

		public UsrRankingMeData()
		{

		}

		public UsrRankingMeData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		//	与え元帥力
		public int Damage
		{
			get { return damage; }
		}

		//	獲得EXP
		public int Cost
		{
			get { return cost; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			damage = JsonValue.get<int>(json, "damage", damage);
			cost = JsonValue.get<int>(json, "cost", cost);

		}

	}
}
