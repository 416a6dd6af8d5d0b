using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A player rank: the total experience that reaches it and its stamina cap.
	/// </summary>
	public class MstRankupData
	{
		private int rank;
		private long total_exp;
		private int stamina;

		public MstRankupData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int Rank
		{
			get { return rank; }
		}

		public long TotalExp
		{
			get { return total_exp; }
		}

		public int Stamina
		{
			get { return stamina; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.rank = JsonValue.get<int>(json, "rank", this.rank);
			this.total_exp = JsonValue.get<long>(json, "total_exp", this.total_exp);
			this.stamina = JsonValue.get<int>(json, "stamina", this.stamina);
		}
	}
}
