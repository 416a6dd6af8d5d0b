using System;
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// The quest sheets: for each sheet its stages in their order (StageGroupData), each with its
	/// maps in their order, and every map by its reference map id. Sheets 10 to 16 are the daily
	/// events (StageSheetId).
	/// </summary>
	public class MstLibraryStageManagementData
	{
		private Dictionary<int, List<StageGroupData>> sheets = new Dictionary<int, List<StageGroupData>>();
		private Dictionary<int, MstStageManagementData> maps = new Dictionary<int, MstStageManagementData>();

		public MstLibraryStageManagementData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		// Null for a map that no sheet offers.
		public MstStageManagementData Get(int r_map_id)
		{
			MstStageManagementData map;
			return maps.TryGetValue(r_map_id, out map) ? map : null;
		}

		// Null for a sheet that the table leaves out.
		public List<StageGroupData> getStageList(int sheet_id)
		{
			List<StageGroupData> stages;
			return sheets.TryGetValue(sheet_id, out stages) ? stages : null;
		}

		// Null for a stage that the sheet does not have.
		public StageGroupData getStageData(int sheet_id, int stage_number)
		{
			List<StageGroupData> stages = getStageList(sheet_id);
			if (stages == null)
			{
				return null;
			}
			return stages.Find(a => a.StageNumber == stage_number);
		}

		// The map after this one in its sheet: the next of its stage, or the first of the next
		// stage. The last map of a sheet has none after it and gives itself.
		public int getNextReferenceMap(int r_map_id)
		{
			List<StageGroupData> stages = getStageList(MstData.ReferenceMapIdConvertSheetNumber(r_map_id));
			if (stages == null)
			{
				return r_map_id;
			}
			bool found = false;
			foreach (StageGroupData stage in stages)
			{
				foreach (MstStageManagementData map in stage.Data)
				{
					if (found)
					{
						return map.ReferenceMapID;
					}
					found = map.ReferenceMapID == r_map_id;
				}
			}
			return r_map_id;
		}

		// The sheet of the ranking event that is on now, or 0.
		public int nowRankingSheetID
		{
			get
			{
				foreach (MstStageManagementData map in maps.Values)
				{
					if (map.Ranking != 0 && map.isOpen(DateTime.Now))
					{
						return map.SheetId;
					}
				}
				return 0;
			}
		}

		// The sheet of the daily event that is on now, or 0.
		public int nowDaylySheetID
		{
			get
			{
				foreach (MstStageManagementData map in maps.Values)
				{
					if ((int)StageSheetId.daily_event_1 <= map.SheetId && map.SheetId <= (int)StageSheetId.daily_event_7 && map.isOpen(DateTime.Now))
					{
						return map.SheetId;
					}
				}
				return 0;
			}
		}

		public void loadJson(Dictionary<string, object> json)
		{
			foreach (object obj in json["items"] as List<object>)
			{
				StageGroupData stage = new StageGroupData(obj as Dictionary<string, object>);
				if (!sheets.ContainsKey(stage.SheetId))
				{
					sheets.Add(stage.SheetId, new List<StageGroupData>());
				}
				sheets[stage.SheetId].Add(stage);
				foreach (MstStageManagementData map in stage.Data)
				{
					maps.Add(map.ReferenceMapID, map);
				}
			}
		}
	}
}
