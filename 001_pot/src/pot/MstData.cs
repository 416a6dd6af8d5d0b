using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MiniJSON;

namespace pot
{
	/// <summary>
	/// Master data: where the server is, which contents it offers, and the master tables read from
	/// the contents installed in Env.StoragePath.
	/// </summary>
	public static class MstData
	{
		// The installed contents' version, which the contents zip carries.
		const string VERSION_FILE = "contents_version.txt";

		// A reference map id packs sheet, stage and map: sheet 1, stage 12, map 3 is 1001203.
		const int SHEET_DIGITS = 1000000;
		const int STAGE_DIGITS = 100;

		// Resource names of units: attribute, rarity and number, e.g. "c_r_0004".
		static readonly string[] res_zokusei = { "", "a", "b", "c", "d", "e" };
		static readonly string[] res_rarity = { "", "n", "hn", "r", "hr", "sr", "ssr", "l" };

		static bool url_ready = false;
		static ContentsInfo contents_info;
		static bool is_ready = false;
		static bool is_all_ready = false;

		static MstLibraryTextData text_data;
		static MstLibraryTelopData telop_data;
		static MstLibraryAssetData asset_data;
		static MstLibrarySeData se_table;
		static MstLibraryLimitData limit_data;
		static MstLibraryRankupData rankup_table;
		static MstLibrarySkillData skill_data;
		static MstLibraryUnitData unit_data;
		static MstLibraryDollTypeData doll_type_data;
		static MstLibraryItemData item_data;
		static MstLibraryQuestStageData quest_stage;
		static MstLibraryStageManagementData stage_management_data;
		static MstLibraryStageInstituteData stage_institute_data;
		static MstLibraryQuestExplainData quest_explain_data;
		static MstLibraryEnhanceLevelupExpData enhance_levelup_exp;
		static MstLibraryEnhanceExpData enhance_exp;
		static MstLibraryEnhanceRarityData enhance_rarity;
		static MstLibraryEnhanceCoinSpendData enhance_coin_spend;
		static MstLibraryEnhanceCoinCoefficientData enhance_coin_coefficient;
		static MstLibraryClassChangeListData class_change_list_data;
		static MstLibraryClassChangeMaterialData class_change_material_data;
		static MstLibraryClassChangeCoinData class_change_coin_data;
		static MstLibraryStoreInfoData store_info;
		static MstLibraryUseStoneData use_stone_data;
		static MstLibraryHomeTextData home_text_data;

		// While LoadWaitProc is on, loadAllResource holds back the tables after the first ones until
		// LoadWait is cleared (the logo clears it).
		public static bool LoadWaitProc = false;
		public static bool LoadWait = true;

		public static bool IsUrlready
		{
			get { return url_ready; }
		}

		public static ContentsInfo contentsInfo
		{
			get { return contents_info; }
		}

		// The tables that the start-up needs are loaded.
		public static bool IsReady
		{
			get { return is_ready; }
		}

		// Every table is loaded.
		public static bool IsAllReady
		{
			get { return is_all_ready; }
		}

		public static MstLibraryTextData LibraryTextData { get { return text_data; } }
		public static MstLibraryTelopData LibraryTelopData { get { return telop_data; } }
		public static MstLibraryAssetData LibraryAsset { get { return asset_data; } }
		public static MstLibrarySeData SeTable { get { return se_table; } }
		public static MstLibraryLimitData LibraryLimitData { get { return limit_data; } }
		public static MstLibraryRankupData RankupTable { get { return rankup_table; } }
		public static MstLibrarySkillData LibrarySkill { get { return skill_data; } }
		public static MstLibraryUnitData LibraryUnit { get { return unit_data; } }
		public static MstLibraryDollTypeData LibraryDollTypeData { get { return doll_type_data; } }
		public static MstLibraryItemData LibraryItem { get { return item_data; } }
		public static MstLibraryQuestStageData LibraryQuestStage { get { return quest_stage; } }
		public static MstLibraryStageManagementData LibraryStageManagementData { get { return stage_management_data; } }
		public static MstLibraryStageInstituteData LibraryStageInstituteData { get { return stage_institute_data; } }
		public static MstLibraryQuestExplainData LibraryQuestExplainData { get { return quest_explain_data; } }
		public static MstLibraryEnhanceLevelupExpData LibraryEnhanceLevelupExp { get { return enhance_levelup_exp; } }
		public static MstLibraryEnhanceExpData LibraryEnhanceExp { get { return enhance_exp; } }
		public static MstLibraryEnhanceRarityData LibraryEnhanceRarity { get { return enhance_rarity; } }
		public static MstLibraryEnhanceCoinSpendData LibraryEnhanceCoinSpend { get { return enhance_coin_spend; } }
		public static MstLibraryEnhanceCoinCoefficientData LibraryEnhanceCoinCoefficient { get { return enhance_coin_coefficient; } }
		public static MstLibraryClassChangeListData LibraryClassChangeListData { get { return class_change_list_data; } }
		public static MstLibraryClassChangeMaterialData LibraryClassChangeMaterialData { get { return class_change_material_data; } }
		public static MstLibraryClassChangeCoinData LibraryClassChangeCoinData { get { return class_change_coin_data; } }
		public static MstLibraryStoreInfoData LibraryStoreInfo { get { return store_info; } }
		public static MstLibraryUseStoneData LibraryUseStoneData { get { return use_stone_data; } }
		public static MstLibraryHomeTextData LibraryHomeTextData { get { return home_text_data; } }

		/// <summary>
		/// Asks the server where its web pages are, again a second after each failed call;
		/// IsUrlready turns true once it has answered.
		/// </summary>
		public static IEnumerator loadAccessDomain()
		{
			url_ready = false;
			while (!url_ready)
			{
				yield return ApiService.callRoutine("system/domain", null, delegate(int status, object result, object usr_data) {
					if (status == 1)
					{
						Dictionary<string, object> json = result as Dictionary<string, object>;
						Env.wevBaseUrl = JsonValue.get<string>(json, "web_url", Env.wevBaseUrl);
						Env.isReviewMode = JsonValue.get<int>(json, "review", 0) != 0;
						url_ready = true;
					}
				}, null);
				if (!url_ready)
				{
					yield return new WaitForSeconds(1.0f);
				}
			}
		}

		/// <summary>
		/// Asks the server for its contents and calls back 0 when the installed contents are of that
		/// version, 1 when they are to be downloaded, and -1 when the server did not answer.
		/// </summary>
		public static IEnumerator loadAndCheckContents(Action<int> callback)
		{
			yield return ApiService.callRoutine("system/contents", null, delegate(int status, object result, object usr_data) {
				if (status != 1)
				{
					callback(-1);
					return;
				}
				contents_info = new ContentsInfo(result as Dictionary<string, object>);
				string installed = Path.Combine(Env.StoragePath, VERSION_FILE);
				bool current = File.Exists(installed) && File.ReadAllText(installed) == contents_info.VersionString;
				callback(current ? 0 : 1);
			}, null);
		}

		/// <summary>
		/// Reads every master table from the contents installed in Env.StoragePath. IsReady turns
		/// true once the tables that the start-up needs are read; the others follow when LoadWait
		/// is cleared (at once while LoadWaitProc is off), and then IsAllReady turns true.
		/// </summary>
		public static IEnumerator loadAllResource()
		{
			is_ready = false;
			is_all_ready = false;

			text_data = new MstLibraryTextData(load("text.json"));
			telop_data = new MstLibraryTelopData(load("telop.json"));
			asset_data = new MstLibraryAssetData(Json.Deserialize(read("asset.json")) as List<object>, read(VERSION_FILE));
			se_table = new MstLibrarySeData(load("se.json"));
			limit_data = new MstLibraryLimitData(load("limit.json"));
			rankup_table = new MstLibraryRankupData(load("rankup.json"));
			skill_data = new MstLibrarySkillData(load("skill.json"));
			unit_data = new MstLibraryUnitData(load("unit.json"));
			doll_type_data = new MstLibraryDollTypeData(load("doll_type.json"));
			item_data = new MstLibraryItemData(load("item.json"));
			is_ready = true;

			while (LoadWaitProc && LoadWait)
			{
				yield return null;
			}

			quest_stage = new MstLibraryQuestStageData(load("quest_stage.json"));
			stage_management_data = new MstLibraryStageManagementData(load("stage_management.json"));
			stage_institute_data = new MstLibraryStageInstituteData(load("stage_institute.json"));
			quest_explain_data = new MstLibraryQuestExplainData(load("quest_explain.json"));
			yield return null;

			enhance_levelup_exp = new MstLibraryEnhanceLevelupExpData(load("enhance_levelup_exp.json"));
			enhance_exp = new MstLibraryEnhanceExpData(load("enhance_exp.json"));
			enhance_rarity = new MstLibraryEnhanceRarityData(load("enhance_rarity.json"));
			enhance_coin_spend = new MstLibraryEnhanceCoinSpendData(load("enhance_coin_spend.json"));
			enhance_coin_coefficient = new MstLibraryEnhanceCoinCoefficientData(load("enhance_coin_coefficient.json"));
			class_change_list_data = new MstLibraryClassChangeListData(load("class_change_list.json"));
			class_change_material_data = new MstLibraryClassChangeMaterialData(load("class_change_material.json"));
			class_change_coin_data = new MstLibraryClassChangeCoinData(load("class_change_coin.json"));
			store_info = new MstLibraryStoreInfoData(load("store_info.json"));
			use_stone_data = new MstLibraryUseStoneData(load("use_stone.json"));
			home_text_data = new MstLibraryHomeTextData(load("home_text.json"));
			is_all_ready = true;
		}

		static string read(string file)
		{
			return File.ReadAllText(Path.Combine(Env.StoragePath, file));
		}

		static Dictionary<string, object> load(string file)
		{
			return Json.Deserialize(read(file)) as Dictionary<string, object>;
		}

		/// <summary>
		/// Drops every table before a restart, which loads them again behind the logo.
		/// </summary>
		public static void releaseAll()
		{
			is_ready = false;
			is_all_ready = false;
			LoadWait = true;
			text_data = null;
			telop_data = null;
			asset_data = null;
			se_table = null;
			limit_data = null;
			rankup_table = null;
			skill_data = null;
			unit_data = null;
			doll_type_data = null;
			item_data = null;
			quest_stage = null;
			stage_management_data = null;
			stage_institute_data = null;
			quest_explain_data = null;
			enhance_levelup_exp = null;
			enhance_exp = null;
			enhance_rarity = null;
			enhance_coin_spend = null;
			enhance_coin_coefficient = null;
			class_change_list_data = null;
			class_change_material_data = null;
			class_change_coin_data = null;
			store_info = null;
			use_stone_data = null;
			home_text_data = null;
		}

		public static MstUnitData GetUnit(int mst_id)
		{
			return unit_data.Get(mst_id);
		}

		// A unit id carries attribute, rarity and number: 33000400 is attribute 3 (c), rarity 3
		// (r), number 4, so "c_r_0004".
		public static string MstIDToResName(int mst_id)
		{
			return string.Format("{0}_{1}_{2:0000}", res_zokusei[mst_id / 10000000], res_rarity[mst_id / 1000000 % 10], mst_id / 100 % 10000);
		}

		// Sheet 1, stage 1, map 1.
		public static int DefaultReferenceMapID
		{
			get { return CreateReferenceMapId(1, 1, 1); }
		}

		public static int CreateReferenceMapId(int sheet_id, int map_number, int stage_number)
		{
			return sheet_id * SHEET_DIGITS + stage_number * STAGE_DIGITS + map_number;
		}

		// Maps of old were numbered by stage alone (1203 is stage 12, map 3) and all stood in
		// sheet 1.
		public static int OldConvertReferenceMapId(int map_id, int stage_id)
		{
			return CreateReferenceMapId(1, map_id % STAGE_DIGITS, stage_id);
		}

		public static int ReferenceMapIdConvertSheetNumber(int r_map_id)
		{
			return r_map_id / SHEET_DIGITS;
		}

		public static int ReferenceMapIdConvertStageNumber(int r_map_id)
		{
			return r_map_id % SHEET_DIGITS / STAGE_DIGITS;
		}

		public static int ReferenceMapIdConvertMapNumber(int r_map_id)
		{
			return r_map_id % STAGE_DIGITS;
		}
	}
}
