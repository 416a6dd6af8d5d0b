using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// What a versus game won: the items for the win, for the run of wins and for the total of
	/// wins, and the counts of wins in a run and in all.
	/// </summary>
	public class UsrOpposeResult
	{
		private int map_id;
		private int total_win_cnt;
		private int continuity_win_cnt;
		private UsrLibraryItemContainer win_items;
		private UsrLibraryItemContainer continuity_win_items;
		private UsrLibraryItemContainer total_win_items;

		public UsrOpposeResult(Dictionary<string, object> json)
		{
			map_id = JsonValue.get<int>(json, "map_id", map_id);
			total_win_cnt = JsonValue.get<int>(json, "total_win_cnt", total_win_cnt);
			continuity_win_cnt = JsonValue.get<int>(json, "continuity_win_cnt", continuity_win_cnt);
			win_items = new UsrLibraryItemContainer(json, "win_items");
			continuity_win_items = new UsrLibraryItemContainer(json, "continuity_win_items");
			total_win_items = new UsrLibraryItemContainer(json, "total_win_items");
		}

		public int MapID
		{
			get { return map_id; }
		}

		public int TotalWinCnt
		{
			get { return total_win_cnt; }
		}

		public int ContinuityWinCnt
		{
			get { return continuity_win_cnt; }
		}

		public UsrLibraryItemContainer WinItems
		{
			get { return win_items; }
		}

		public UsrLibraryItemContainer ContinuityWinItems
		{
			get { return continuity_win_items; }
		}

		public UsrLibraryItemContainer TotalWinItems
		{
			get { return total_win_items; }
		}
	}
}
