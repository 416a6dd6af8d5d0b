using System;
using System.Collections.Generic;

namespace pot
{
	/// <summary>
	/// A map as a quest sheet offers it: its reference map id (sheet, stage and map numbers), the
	/// quest map that it plays (MapId), its text (also the name of its voice with ".cv"), its
	/// sprites, and when it is offered. DateTime.MinValue and MaxValue stand for no start and no
	/// end; with AutoCycle the window comes back every week on the start's weekday.
	/// </summary>
	public class MstStageManagementData
	{
		private int reference_map_id;
		private int map_id;
		private string text;
		private string res_stage_name;
		private string res_stageframe_name;
		private string res_stageback_name;
		private string res_map_name;
		private int ranking;
		private int auto_cycle;
		private DateTime start_date = DateTime.MinValue;
		private DateTime end_date = DateTime.MaxValue;

		public MstStageManagementData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int ReferenceMapID
		{
			get { return reference_map_id; }
		}

		public int SheetId
		{
			get { return MstData.ReferenceMapIdConvertSheetNumber(reference_map_id); }
		}

		public int MapId
		{
			get { return map_id; }
		}

		// The quest stage of the map: map 1203 is of stage 12.
		public int StageId
		{
			get { return map_id / 100; }
		}

		public string Text
		{
			get { return text; }
		}

		public string ResStageName
		{
			get { return res_stage_name; }
		}

		public string ResStageframeName
		{
			get { return res_stageframe_name; }
		}

		public string ResStagebackName
		{
			get { return res_stageback_name; }
		}

		public string ResMapName
		{
			get { return res_map_name; }
		}

		// Not 0 for a map of the ranking event.
		public int Ranking
		{
			get { return ranking; }
		}

		public int AutoCycle
		{
			get { return auto_cycle; }
		}

		public DateTime StratDateTime
		{
			get { return start_date; }
		}

		public DateTime EndDateTime
		{
			get { return end_date; }
		}

		// Whether the map is offered at that time.
		public bool isOpen(DateTime now)
		{
			if (auto_cycle != 0)
			{
				return now.DayOfWeek == start_date.DayOfWeek && start_date.TimeOfDay <= now.TimeOfDay && now.TimeOfDay <= end_date.TimeOfDay;
			}
			return start_date <= now && now <= end_date;
		}

		public void loadJson(Dictionary<string, object> json)
		{
			this.reference_map_id = JsonValue.get<int>(json, "reference_map_id", this.reference_map_id);
			this.map_id = JsonValue.get<int>(json, "map_id", this.map_id);
			this.text = JsonValue.get<string>(json, "text", this.text);
			this.res_stage_name = JsonValue.get<string>(json, "res_stage_name", this.res_stage_name);
			this.res_stageframe_name = JsonValue.get<string>(json, "res_stageframe_name", this.res_stageframe_name);
			this.res_stageback_name = JsonValue.get<string>(json, "res_stageback_name", this.res_stageback_name);
			this.res_map_name = JsonValue.get<string>(json, "res_map_name", this.res_map_name);
			this.ranking = JsonValue.get<int>(json, "ranking", this.ranking);
			this.auto_cycle = JsonValue.get<int>(json, "auto_cycle", this.auto_cycle);
			this.start_date = JsonValue.get<DateTime>(json, "start_date", this.start_date);
			this.end_date = JsonValue.get<DateTime>(json, "end_date", this.end_date);
		}
	}
}
