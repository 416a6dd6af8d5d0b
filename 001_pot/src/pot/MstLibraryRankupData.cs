using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The player ranks in their order, each with the total experience that reaches it.
	/// </summary>
	public class MstLibraryRankupData
	{
		private List<MstRankupData> data = new List<MstRankupData>();

		public MstLibraryRankupData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public List<MstRankupData> Data
		{
			get { return data; }
		}

		// Null for a rank that the table leaves out.
		public MstRankupData GetRankFromRank(int rank)
		{
			return data.Find(a => a.Rank == rank);
		}

		// The highest rank that the total experience reaches.
		public MstRankupData GetRankFromExp(long total_exp)
		{
			MstRankupData reached = data[0];
			foreach (MstRankupData rank in data)
			{
				if (rank.TotalExp <= total_exp)
				{
					reached = rank;
				}
			}
			return reached;
		}

		// How far the total experience has come from its rank to the next, from 0 to 1; 1 at the
		// last rank.
		public float GetNextRatio(long total_exp)
		{
			MstRankupData rank = GetRankFromExp(total_exp);
			MstRankupData next = GetRankFromRank(rank.Rank + 1);
			if (next == null)
			{
				return 1.0f;
			}
			return (float)(total_exp - rank.TotalExp) / (next.TotalExp - rank.TotalExp);
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				data.Add(new MstRankupData(obj as Dictionary<string, object>));
			}
			data.Sort((a, b) => a.Rank - b.Rank);
		}
	}
}
