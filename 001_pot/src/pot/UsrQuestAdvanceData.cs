/*
 * Plain record of how far the player has got on one quest sheet: the sheet ID plus the stage and
 * map number reached. It is built from explicit values or from a parsed JSON dictionary with the
 * keys sheet_id, advance_stage_number and advance_map_number. toJson writes those three keys back
 * as one object.
 */
using System.Collections.Generic;
using System.Text;

namespace pot
{
	public class UsrQuestAdvanceData
	{
		private int sheet_id;
		private int advance_stage_number;
		private int advance_map_number;

		public UsrQuestAdvanceData()
		{
		}

		/// <summary>
		/// Parameter order is sheet, stage, map; UsrLibraryQuestAdvanceData relies on it when it
		/// creates records such as (sheet_id, min, 1).
		/// </summary>
		public UsrQuestAdvanceData(int sheet_id, int advance_stage_number, int advance_map_number)
		{
			this.sheet_id = sheet_id;
			this.advance_stage_number = advance_stage_number;
			this.advance_map_number = advance_map_number;
		}

		public UsrQuestAdvanceData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		public int SheetId
		{
			get { return sheet_id; }
			set { sheet_id = value; }
		}

		public int AdvanceStageNumber
		{
			get { return advance_stage_number; }
			set { advance_stage_number = value; }
		}

		public int AdvanceMapNumber
		{
			get { return advance_map_number; }
			set { advance_map_number = value; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			// シートID
			sheet_id = JsonValue.get<int>(json, "sheet_id", this.sheet_id);

			// クエスト進行ステージ番号
			advance_stage_number = JsonValue.get<int>(json, "advance_stage_number", this.advance_stage_number);

			// クエスト進行マップ番号
			advance_map_number = JsonValue.get<int>(json, "advance_map_number", this.advance_map_number);
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("{");

			// シートID
			sb.AppendFormat(JsonValue.encode("sheet_id", sheet_id));
			sb.Append(",");

			//	クエスト進行ステージ番号
			sb.AppendFormat(JsonValue.encode("advance_stage_number", advance_stage_number));
			sb.Append(",");

			// クエスト進行マップ番号
			sb.AppendFormat(JsonValue.encode("advance_map_number", advance_map_number));

			sb.Append("}");

			return sb.ToString();
		}

		public string Json
		{
			get
			{
				return toJson();
			}
		}
	}
}
