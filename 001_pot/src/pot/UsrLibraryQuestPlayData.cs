/*
 * Keeps one UsrQuestAdvanceData per sheet id, filled from a JSON list and written back as one
 * array by toJson. Every read and save goes through sheet, which adds an entry at stage 1, map 1
 * for an unseen sheet, so even a getter adds an entry that toJson will then write.
 */
using System.Collections.Generic;
using System.Text;

namespace pot
{
	/// <summary>
	/// The quest that the player last chose on each sheet, by sheet id, which the quest screen
	/// opens on.
	/// </summary>
	public class UsrLibraryQuestPlayData
	{
		private Dictionary<int, UsrQuestAdvanceData> data = new Dictionary<int, UsrQuestAdvanceData>();

		public UsrLibraryQuestPlayData()
		{
		}

		public UsrLibraryQuestPlayData(List<object> json)
		{
			foreach (object obj in json)
			{
				UsrQuestAdvanceData temp = new UsrQuestAdvanceData(obj as Dictionary<string, object>);
				// Indexer assignment rather than Add, so a list naming the same sheet id twice
				// keeps the later entry instead of throwing.
				data[temp.SheetId] = temp;
			}
		}

		UsrQuestAdvanceData sheet(int sheet_id)
		{
			if (data.ContainsKey(sheet_id) == false)
			{
				//	未選択なら 1 - 1
				data.Add(sheet_id, new UsrQuestAdvanceData(sheet_id, 1, 1));
			}
			return data[sheet_id];
		}

		public void SaveLastQuest(int sheet_id, int stage_number, int map_number)
		{
			sheet(sheet_id).AdvanceStageNumber = stage_number;
			sheet(sheet_id).AdvanceMapNumber = map_number;
		}

		public void SaveLastStage(int sheet_id, int stage_number)
		{
			sheet(sheet_id).AdvanceStageNumber = stage_number;
		}

		public void SaveLastMap(int sheet_id, int map_number)
		{
			sheet(sheet_id).AdvanceMapNumber = map_number;
		}

		public int GetLastStageNumber(int sheet_id)
		{
			return sheet(sheet_id).AdvanceStageNumber;
		}

		public int GetLastMapNumber(int sheet_id)
		{
			return sheet(sheet_id).AdvanceMapNumber;
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("[");
			bool first = true;
			// The array follows the dictionary's enumeration order, which is not sorted by sheet
			// id.
			foreach (UsrQuestAdvanceData temp in data.Values)
			{
				if (!first)
				{
					sb.Append(",");
				}
				sb.Append(temp.toJson());
				first = false;
			}
			sb.Append("]");
			return sb.ToString();
		}
	}
}
