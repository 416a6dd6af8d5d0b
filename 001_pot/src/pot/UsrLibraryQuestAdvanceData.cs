/*
 * Tracks, for each quest sheet, the furthest stage and map number the player has reached, as
 * UsrQuestAdvanceData records keyed by sheet ID. Records come from the "items" array of parsed
 * JSON or are created on demand by InitAdvance, CheckAdvanceStage and the save methods. The save
 * methods only move a sheet's position forward. Getters fall back to stage 1, map 1 for sheets
 * with no record. The two all-clear checks walk the master stage data for a sheet and ask
 * UsrData.StageClear about each map.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace pot
{
	public class UsrLibraryQuestAdvanceData
	{
		//	データ
		private Dictionary<int, UsrQuestAdvanceData> data = new Dictionary<int, UsrQuestAdvanceData>();

		public UsrLibraryQuestAdvanceData()
		{

		}

		public UsrLibraryQuestAdvanceData(Dictionary<string, object> json)
		{
			loadJson(json);
		}

		//	データ
		public Dictionary<int, UsrQuestAdvanceData> Data
		{
			get { return data; }
		}

		public void loadJson(Dictionary<string, object> json)
		{
			//	リストでは無くて、Dicで扱ったほうが良いのだ
			List<object> data_list = json["items"] as List<object>;

			//	面倒くさいので、forを使わない
			foreach (object data_obj in data_list)
			{
				UsrQuestAdvanceData temp = new UsrQuestAdvanceData(data_obj as Dictionary<string, object>);

				// Keyed by the SheetId read from each item; two items with the same sheet ID make
				// Dictionary.Add throw ArgumentException.
				data.Add(temp.SheetId, temp);
			}

		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();

			// Doubled braces in the format string produce a literal '{', so this writes
			// {"library_quest_advance_data":[ before the records.
			sb.AppendFormat("{{\"{0}\":[", "library_quest_advance_data");

			sb.Append("\n");

			bool loop_flag = true;

			foreach (int key in data.Keys)
			{
				if (loop_flag == false)
				{
					sb.Append(",");
				}

				sb.AppendLine(data[key].toJson());

				loop_flag = false;
			}

			sb.AppendLine("]}");

			return sb.ToString();
		}

		//	クエスト：進行ステージ番号を取得
		public int GetAdvanceStageNumber(int sheet_id)
		{
			if (data.ContainsKey(sheet_id) == false)
			{

				//	シートブックが無いなら1 - 1
				return 1;
			}
			return data[sheet_id].AdvanceStageNumber;
		}

		//	クエスト：進行マップ番号を取得
		public int GetAdvanceMapNumber(int sheet_id)
		{
			if (data.ContainsKey(sheet_id) == false)
			{
				//	シートブックが無いなら1 - 1
				return 1;
			}
			return data[sheet_id].AdvanceMapNumber;
		}

		// クエスト：進行参照マップIDを取得
		public int GetAdvance_rMapId(int sheet_id)
		{
			//	シート未登録の場合
			if (data.ContainsKey(sheet_id) == false)
			{
				//	1 - 1 を指す
				return MstData.CreateReferenceMapId(sheet_id, 1, 1);
			}

			// Arguments go to CreateReferenceMapId in the order sheet, map number, stage number,
			// the same order as the fallback call above.
			return MstData.CreateReferenceMapId(data[sheet_id].SheetId, data[sheet_id].AdvanceMapNumber, data[sheet_id].AdvanceStageNumber);
		}

		//	クエスト：進行ステージ情報初期化
		public void InitAdvance(int sheet_id)
		{
			//	シート未登録の場合
			if (data.ContainsKey(sheet_id) == false)
			{
				//	初登録
				data.Add(sheet_id, new UsrQuestAdvanceData(sheet_id, 1, 1));
			}
			else
			{
				data[sheet_id].AdvanceStageNumber = 1;
				data[sheet_id].AdvanceMapNumber = 1;
			}
		}

		//	クエスト：進行ステージ情報のチェック
		public void CheckAdvanceStage(int sheet_id, int min, int max)
		{
			//	シート未登録の場合
			if (data.ContainsKey(sheet_id) == false)
			{
				//	初登録
				data.Add(sheet_id, new UsrQuestAdvanceData(sheet_id, min, 1));
			}
			else
			{
				//	進行判定がMax値より大きかったら最大値に補正
				if (data[sheet_id].AdvanceStageNumber > max)
				{
					data[sheet_id].AdvanceStageNumber = max;
				}

				//	進行判定がMin値よりも小さかったら最小値に補正
				if (data[sheet_id].AdvanceStageNumber < min)
				{
					data[sheet_id].AdvanceStageNumber = min;
				}
			}
		}

		//	クエスト進行情報の保存処理
		public void SaveAdvanceQuest_rMapId(int r_map_id)
		{
			//シート番号を取り出す
			int sheet_id = MstData.ReferenceMapIdConvertSheetNumber(r_map_id);

			//マップ番号を取り出す
			int map_number = MstData.ReferenceMapIdConvertMapNumber(r_map_id);

			//ステージ番号を取り出す
			int stage_number = MstData.ReferenceMapIdConvertStageNumber(r_map_id);

			// SaveAdvanceQuest takes stage before map, the reverse of the order they are extracted
			// in here.
			SaveAdvanceQuest(sheet_id, stage_number, map_number);

		}


		/// <summary>
		/// クエスト進行中のステージ番号・マップ番号を保存します
		/// </summary>
		/// <param name="sheet_id">シート番号</param>
		/// <param name="last_stage_number">保存候補ステージ番号</param>
		/// <param name="last_map_number">保存候補マップ番号</param>
		public void SaveAdvanceQuest(int sheet_id, int last_stage_number, int last_map_number)
		{
			//	シートブックが空の場合
			if (data.ContainsKey(sheet_id) == false)
			{
				//	シートデータを作成して、登録
				data.Add(sheet_id, new UsrQuestAdvanceData(sheet_id, last_stage_number, last_map_number));
			}
			else
			{
				//	ステージ番号が大きい場合，進行者を超えているので保留
				if (data[sheet_id].AdvanceStageNumber > last_stage_number)
				{
					// Positions compare as (stage, map); a stored stage beyond the candidate is
					// kept, so with (2, 3) stored, saving (1, 9) is ignored.
					return;
				}

				//	ステージ番号が同じ判定の場合 また最終マップが超えている場合、保留
				if (data[sheet_id].AdvanceStageNumber == last_stage_number && data[sheet_id].AdvanceMapNumber >= last_map_number)
				{
					// On the same stage only a strictly larger map number gets through: with (2,
					// 3) stored, (2, 2) and (2, 3) are ignored while (2, 4) or (3, 1) replaces it.
					return;
				}

				//	進行したので更新
				data[sheet_id].AdvanceStageNumber = last_stage_number;
				data[sheet_id].AdvanceMapNumber = last_map_number;
			}
		}


		//	指定シートの全てのマップをクリアしてるなら
		public bool SheetAllMapClear(int sheet_id)
		{
			//	指定シートのステージ情報を取得
			List<StageGroupData> stage_list = MstData.LibraryStageManagementData.getStageList(sheet_id);

			//	指定シートのデータがない場合
			if (stage_list == null)
			{
				// No master stage list for the sheet counts as not cleared; an empty list instead
				// passes the loops untouched and returns true.
				return false;
			}

			//	全てのマップをチェック
			foreach (StageGroupData temp in stage_list)
			{
				if (temp == null)
				{
					continue;
				}

				//	ステージ情報より、マップ情報を取得して、クリアチェック

				foreach (MstStageManagementData temp2 in temp.Data)
				{
					//	nullならスキップ
					if (temp2 == null)
					{
						continue;
					}

					// The first map whose reference ID isCleared reports false ends the walk; null
					// stage groups and maps are skipped, not counted as failures.
					if (UsrData.StageClear.isCleared(temp2.ReferenceMapID) == false)
					{
						//	一つでも未達成のマップがあったら「終了」
						return false;
					}
				}
			}

			//	ここまで来たら、全てのマップで達成している判定。
			return true;

		}
		//	指定シートの指定ステージの全マップでクリアを達成しているか判定
		public bool StageAllMapClear(int sheet_id, int stage_number)
		{
			//	指定シートのステージ情報を取得
			StageGroupData stage_list = MstData.LibraryStageManagementData.getStageData(sheet_id, stage_number);

			//	指定シートのデータがない場合
			if (stage_list == null)
			{
				// Same rule as SheetAllMapClear but for a single stage group: a missing group
				// gives false, an empty one true.
				return false;
			}

			//	全てのマップをチェック

			//	ステージ情報より、マップ情報を取得して、クリアチェック

			foreach (MstStageManagementData temp in stage_list.Data)
			{
				//	nullならスキップ
				if (temp == null)
				{
					continue;
				}

				if (UsrData.StageClear.isCleared(temp.ReferenceMapID) == false)
				{
					//	一つでも未達成のマップがあったら「終了」
					return false;
				}
			}


			//	ここまで来たら、全てのマップで達成している判定。
			return true;

		}
	}
}
