/*
 * Keeps the player's per-map records (opened, played, cleared, achievements) in a dictionary keyed
 * by map ID. Entries are loaded from the "list" array of parsed JSON under their normalized MapID.
 * They are also created lazily by open, play and clear, each stamping the current player ID and
 * the current time from ui_root. Query methods treat a missing map as new, unopened and uncleared,
 * and the sheet-level helpers filter records by the sheet number decoded from each MapID.
 * Serialization writes the records under a "data" array, optionally limited to one player.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace pot
{
	public class UsrLibraryStageClearData
	{
		//	データ
		private Dictionary<int, UsrStageClearData> data = new Dictionary<int, UsrStageClearData>();

		public UsrLibraryStageClearData(Dictionary<string, object> json)
		{
			loadJson(json);
		}


		public Dictionary<int, UsrStageClearData> Data
		{
			get { return data; }
		}

		/*
		/*	指定シートの進行中マップを返す
		*/
		public UsrStageClearData MostAdvanceReferenceMap(int sheet_id)
		{
			//	進行中マップID
			int progress_referenceMap = 0;

			//	進行中マップID(比較用)
			int max_map_id = MstData.CreateReferenceMapId(sheet_id, 1, 1);

			//	進行中のステージが分からないので、マップ全部検索して、最大を取る
			foreach (KeyValuePair<int, UsrStageClearData> kvp in data)
			{
				//	Nullなら無視
				if (kvp.Value == null)
				{
					continue;
				}

				//	シートID
				int mapid_sheet = MstData.ReferenceMapIdConvertSheetNumber(kvp.Value.MapID);

				//	指定シートではない場合
				if (mapid_sheet != sheet_id)
				{
					continue;
				}

				//	進行中のマップある場合のみ比較
				if (max_map_id <= kvp.Value.MapID)
				{
					// Remembers the dictionary key, not the MapID; the lookup at the end uses this
					// key.
					progress_referenceMap = kvp.Key;
					max_map_id = kvp.Value.MapID;
				}
			}

			//	Map値が、3000以下ならば
			if (max_map_id <= 3000)
			{
				//	ゲームマップID(数値加工)
				max_map_id += 1000000;
			}

			//	存在しないマップを求めた場合
			if (data.ContainsKey(progress_referenceMap) == false)
			{
				//	不明
				return null;
			}

			return data[progress_referenceMap];
		}

		/*
		/*	指定シートをクリアしたか判定
		*/
		public bool SheetAllClearCheck(int sheet_id)
		{

			//	指定シートデータ
			List<UsrStageClearData> target_sheet = new List<UsrStageClearData>();

			foreach (KeyValuePair<int, UsrStageClearData> kvp in data)
			{
				//	Nullなら無視
				if (kvp.Value == null)
				{
					continue;
				}

				//	シートID読み込み
				int mapid_sheet = MstData.ReferenceMapIdConvertSheetNumber(kvp.Value.MapID);

				//	指定シートではない場合
				if (mapid_sheet != sheet_id)
				{
					continue;
				}

				target_sheet.Add(kvp.Value);
			}


			//	指定シートのマップをチェック
			foreach (UsrStageClearData temp in target_sheet)
			{

				//	nullならスキップ
				if (temp == null)
				{
					continue;
				}

				//	クリアしてないマップが出たら回す意味がないので終わる
				if (temp.Clear == false)
				{
					//	実行結果
					return false;
				}
			}


			//	ここまで来たら全部クリア判定
			//	実行結果
			return true;
		}

		/*
		/*	進行中のマップを返す
		/*
		*/
		public UsrStageClearData progress(int min, int max)
		{
			// The floor is min itself, so with no key in [min, max] the lookup falls back to min.
			// E.g. min 5, max 20 and no keys in range gives 5, which the step below raises to
			// 1000005; the result is null unless that key exists.
			int progress_MapId = min;

			//	進行中のステージが分からないので、マップ全部検索して、最大を取る
			foreach (KeyValuePair<int, UsrStageClearData> kvp in data)
			{
				//	範囲内のマップである場合
				if (kvp.Key >= min && kvp.Key <= max)
				{

					//	進行中のマップある場合のみ比較
					if (progress_MapId < kvp.Key)
					{
						progress_MapId = kvp.Key;
					}
				}
			}

			//	Map値が、3000以下ならば
			if (progress_MapId <= 3000)
			{
				//	ゲームマップID(数値加工)
				progress_MapId += 1000000;
			}

			//	存在しないマップを求めた場合
			if (data.ContainsKey(progress_MapId) == false)
			{
				//	不明
				return null;
			}


			return data[progress_MapId];
		}

		/// <summary>
		/// マップ情報を新規登録
		/// </summary>
		/// <param name="map_id">マップID</param>
		/// <returns>実行結果 true:実行された false:既に登録済</returns>
		public bool open(int map_id)
		{
			// Returns false without touching an existing record, so its original open date is
			// kept.
			if (data.ContainsKey(map_id))
			{
				return false;
			}

			data.Add(map_id, new UsrStageClearData(UsrData.Status.PlayerID, map_id, ui_root.instance.GetNowTime ()));

			return true;
		}

		/// <summary>
		/// マップのプレイ情報を登録
		/// </summary>
		/// <param name="map_id">マップID</param>
		/// <returns>常にfalse</returns>
		public bool play(int map_id)
		{
			if (data.ContainsKey(map_id) == false)
			{
				// データがない場合は登録する
				data.Add(map_id, new UsrStageClearData(UsrData.Status.PlayerID, map_id, ui_root.instance.GetNowTime()));
			}

			// PlayDate is overwritten on every call, which is what makes isNew turn false.
			data[map_id].PlayDate = ui_root.instance.GetNowTime();
		
			return false;
		}

		/// <summary>
		/// マップのクリア情報を登録
		/// </summary>
		/// <param name="r_map_id">マップID</param>
		/// <param name="achievements">達成条件</param>
		/// <returns>常にfalse</returns>
		public bool clear(int r_map_id, EAchievement achievements)
		{
			// 新規の場合は登録する
			if(data.ContainsKey(r_map_id) == false)
			{
				// A map cleared without having been opened gets an open date equal to this clear
				// time.
				UsrStageClearData data_temp = new UsrStageClearData(UsrData.Status.PlayerID, r_map_id, ui_root.instance.GetNowTime());
				
				data.Add(r_map_id, data_temp);
			}


			data[r_map_id].clear(ui_root.instance.GetNowTime(), achievements);
			
			return false;
		}

		/// <summary>
		/// マップ情報の削除
		/// </summary>
		/// <param name="r_map_id">マップID</param>
		/// <returns>常にfalse</returns>
		public bool close(int r_map_id)
		{
			// 登録済みの場合は削除する
			if(data.ContainsKey(r_map_id))
			{
				data.Remove(r_map_id);
			}
			
			return false;
		}

		/*
		/*	新規判定
		/*	プレイできるようになったか
		*/
		public bool isNew(int map_id)
		{

			// 無かったら新規
			if( data.ContainsKey(map_id) == false)
			{
				return true;
			}

			
			// An existing record counts as new only until play sets its PlayDate.
			return data[map_id].isNew;
		}

		// 登録済みかどうかを参照
		public bool isOpened(int r_map_id)
		{

			return data.ContainsKey(r_map_id);
		}


		// クリアの参照
		public bool isCleared(int r_map_id)
		{
			if(data.ContainsKey(r_map_id) == false)
			{
				return false;
			}
			
			return data[r_map_id].isCleared;
		}

		// アチーブメントの参照
		public EAchievement getAchievements(int r_map_id)
		{
			if(data.ContainsKey(r_map_id) == false)
			{
				return EAchievement._none_;
			}
			
			return data[r_map_id].Achievements;
		}


		public void loadJson(Dictionary<string, object> json)
		{
			List<object> data_list = (List<object>)json["list"];

			//	面倒くさいので、forを使わない
			foreach (Dictionary<string, object> data_dic in data_list)
			{
				UsrStageClearData temp = new UsrStageClearData(data_dic);
				UnityEngine.Debug.Log (temp.Json);
				// Keyed by MapID, which lifts IDs of 3000 or less by 1000000; a repeated map ID
				// makes Dictionary.Add throw ArgumentException.
				data.Add(temp.MapID, temp);


			}
		}

		public string toJson()
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("{");

			sb.Append("\"data\":[");
			bool isFirst = true;
			foreach (KeyValuePair<int, UsrStageClearData> kvp in data)
			{
				if (isFirst == false)
				{
					sb.Append(",");
				}

				sb.AppendLine(kvp.Value.toJson());

				isFirst = false;
			}
			sb.Append("]");
			sb.Append("}");


			return sb.ToString();
		}

		public string toJson(long player_id)
		{
			StringBuilder sb = new StringBuilder();

			sb.Append("{");

			sb.Append("\"data\":[");
			bool isFirst = true;
			foreach (KeyValuePair<int, UsrStageClearData> kvp in data)
			{

				//	指定ユーザじゃなければ除外
				if (player_id != kvp.Value.PlayerID)
				{
					continue;
				}
				if (isFirst == false)
				{
					sb.Append(",");
				}

				sb.AppendLine(kvp.Value.toJson());

				isFirst = false;
			}
			sb.Append("]");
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
