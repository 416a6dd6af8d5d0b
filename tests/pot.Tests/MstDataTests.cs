/*
 * Loads the master tables from JSON files copied out of the repository's server stub data into a
 * temporary data folder, and checks the loading steps and the tables' lookups. The constructor
 * finds the repository root by walking up to pot.slnx, copies the files, and writes a contents
 * version. Dispose releases the tables, clears LoadWaitProc and deletes the folder, so each test
 * loads from scratch. Most tests drain loadAllResource synchronously before querying. One test
 * steps it to see the wait on LoadWait.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using pot;
using Xunit;

// The master data: the tables that loadAllResource reads from the installed contents (here the
// server stand-in's master set, copied into a temporary Env.StoragePath), their lookups and the
// reference map id conversions.
public class MstDataTests : IDisposable
{
	/// <summary>
	/// A new folder for each test instance, so tests never share loaded files.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "pot-mst-" + Guid.NewGuid().ToString("N"));

	public MstDataTests()
	{
		UnityEngine.Application.dataFolder = dir;
		string data = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(data, "pot.slnx")))
		{
			data = Path.GetDirectoryName(data);
		}
		foreach (string file in Directory.GetFiles(Path.Combine(data, "stubs/server/data"), "*.json"))
		{
			File.Copy(file, Path.Combine(Env.StoragePath, Path.GetFileName(file)));
		}
		// Read back by the asset table: VersionString gives "1002003" and Version gives 1002003.
		File.WriteAllText(Path.Combine(Env.StoragePath, "contents_version.txt"), "1002003");
	}

	public void Dispose()
	{
		MstData.releaseAll();
		MstData.LoadWaitProc = false;
		Directory.Delete(dir, true);
	}

	static void loadAll()
	{
		// Drains the loader without frames between its steps. This works only while LoadWait does
		// not hold it, since nothing here clears that flag.
		IEnumerator load = MstData.loadAllResource();
		while (load.MoveNext())
		{
		}
	}

	[Fact]
	public void HoldsTheLaterTablesUntilTheLogoClearsLoadWait()
	{
		// With both flags set, two steps load the first tables: IsReady turns true and units
		// resolve, but the quest stages stay null until LoadWait is cleared.
		MstData.LoadWaitProc = true;
		MstData.LoadWait = true;
		IEnumerator load = MstData.loadAllResource();
		Assert.True(load.MoveNext());
		Assert.True(load.MoveNext());
		Assert.True(MstData.IsReady);
		Assert.False(MstData.IsAllReady);
		Assert.Equal("1002003", MstData.LibraryAsset.VersionString);
		Assert.NotNull(MstData.GetUnit(33000400));
		Assert.Null(MstData.LibraryQuestStage);

		MstData.LoadWait = false;
		while (load.MoveNext())
		{
		}
		Assert.True(MstData.IsAllReady);
		Assert.NotNull(MstData.LibraryQuestStage.getMap(101));

		// Releasing drops every table and sets LoadWait back to true, ready for a new load.
		MstData.releaseAll();
		Assert.False(MstData.IsReady);
		Assert.False(MstData.IsAllReady);
		Assert.True(MstData.LoadWait);
		Assert.Null(MstData.LibraryTextData);
	}

	// What the battle, the quest screens and the unit loads look up must stand in the set.
	[Fact]
	public void MasterSetHoldsWhatTheScreensAndBattlesLookUp()
	{
		loadAll();
		// For each unit: its doll type exists, and each asset bundle named from its resource name
		// plus a suffix is listed.
		foreach (int id in new[] { 31000800, 11000200, 21000500, 41000200, 31000200, 33000400 })
		{
			MstUnitData unit = MstData.GetUnit(id);
			Assert.NotNull(MstData.LibraryDollTypeData.Get(unit.DollType));
			foreach (string bundle in new[] { "", "_mc", "_cutin", "_name", ".1_cv", ".2_cv" })
			{
				Assert.True(MstData.LibraryAsset.contains(unit.ResName + bundle), unit.ResName + bundle);
			}
		}
		foreach (int sheet in new[] { 1, 2, 3, 99 })
		{
			foreach (StageGroupData stage in MstData.LibraryStageManagementData.getStageList(sheet))
			{
				foreach (MstStageManagementData map in stage.Data)
				{
					MstMapData quest_map = MstData.LibraryQuestStage.getMap(map.MapId);
					// The stage id is the map id divided by 100: map 101 lies in stage 1.
					Assert.NotNull(MstData.LibraryQuestStage.getStage(map.MapId / 100));
					Assert.NotNull(MstData.LibraryTextData[map.Text]);
					Assert.True(MstData.LibraryAsset.contains(quest_map.ResourceName + "-map"));
					Assert.True(MstData.LibraryAsset.contains(quest_map.BgmName));
					foreach (MstMapEncountData encount in quest_map.Encount)
					{
						Assert.NotNull(MstData.LibraryDollTypeData.Get(MstData.GetUnit(encount.MstID).DollType));
					}
				}
			}
		}
		foreach (MstLibraryTelopData.SecenKind kind in new[] { MstLibraryTelopData.SecenKind.Menu, MstLibraryTelopData.SecenKind.Doll,
			MstLibraryTelopData.SecenKind.DollEnhance, MstLibraryTelopData.SecenKind.Quest, MstLibraryTelopData.SecenKind.Summon,
			MstLibraryTelopData.SecenKind.Shop, MstLibraryTelopData.SecenKind.Event })
		{
			Assert.Equal(kind, MstData.LibraryTelopData.GetTelopData(kind).Scene);
		}
		Assert.Equal(1002003, MstData.LibraryAsset.Version);
	}

	[Fact]
	public void ReferenceMapIdsPackSheetStageAndMap()
	{
		// Packs sheet × 1000000 + stage × 100 + map, with the map as second argument and the stage
		// as third: 1 × 1000000 + 12 × 100 + 3 = 1001203.
		int r_map_id = MstData.CreateReferenceMapId(1, 3, 12);
		Assert.Equal(1001203, r_map_id);
		Assert.Equal(1, MstData.ReferenceMapIdConvertSheetNumber(r_map_id));
		Assert.Equal(12, MstData.ReferenceMapIdConvertStageNumber(r_map_id));
		Assert.Equal(3, MstData.ReferenceMapIdConvertMapNumber(r_map_id));
		// The quest screen opens at 1000101, and old map ids stood in sheet 1 (map 1203 is 1001203).
		Assert.Equal(1000101, MstData.DefaultReferenceMapID);
		Assert.Equal(1001203, MstData.OldConvertReferenceMapId(1203, 12));
		// The battle tells the tutorials apart by the map number.
		Assert.Equal(2, MstData.ReferenceMapIdConvertMapNumber(MstData.CreateReferenceMapId(99, 2, 1)));
		Assert.Equal(99, MstData.ReferenceMapIdConvertSheetNumber(MstData.CreateReferenceMapId(99, 2, 1)));
	}

	[Fact]
	public void SheetsWalkTheirMapsInOrder()
	{
		loadAll();
		MstLibraryStageManagementData sheets = MstData.LibraryStageManagementData;
		// 1000103 is followed by stage 2's first map, so stage 1 ends at map 3. 1000203 gives back
		// its own id, since no map follows it.
		Assert.Equal(1000102, sheets.getNextReferenceMap(1000101));
		Assert.Equal(1000201, sheets.getNextReferenceMap(1000103));
		Assert.Equal(1000203, sheets.getNextReferenceMap(1000203));
		Assert.Equal(2, sheets.getStageData(1, 2).StageNumber);
		Assert.Equal(1000201, sheets.getStageData(1, 2).HeaderData.ReferenceMapID);
		Assert.Null(sheets.getStageData(1, 9));
		Assert.Null(sheets.getStageList(42));
		// Stage 1 has no map 9, so the lookup is null.
		Assert.Null(sheets.Get(1000109));
		// The packed tutorial id 99000102 maps to map id 9902.
		Assert.Equal(9902, sheets.Get(MstData.CreateReferenceMapId(99, 2, 1)).MapId);
		Assert.Equal(10, sheets.nowDaylySheetID);
		Assert.Equal(0, sheets.nowRankingSheetID);
	}

	[Fact]
	public void OfferWindowsHoldBetweenTheirDatesOrWeekly()
	{
		Dictionary<string, object> once = new Dictionary<string, object> {
			{ "reference_map_id", 10000101 }, { "start_date", "2026-12-01 10:00:00" }, { "end_date", "2026-12-03 22:00:00" } };
		MstStageManagementData map = new MstStageManagementData(once);
		Assert.True(map.isOpen(new DateTime(2026, 12, 2, 9, 0, 0)));
		// One second past the end date, the window is closed.
		Assert.False(map.isOpen(new DateTime(2026, 12, 3, 22, 0, 1)));
		// With no dates, the end is DateTime.MaxValue, so the window never closes.
		Assert.Equal(DateTime.MaxValue, new MstStageManagementData(new Dictionary<string, object>()).EndDateTime);

		once["auto_cycle"] = 1;
		MstStageManagementData weekly = new MstStageManagementData(once);
		// 2026-12-01 is a Tuesday: the window comes back every Tuesday from 10:00 to 22:00.
		Assert.True(weekly.isOpen(new DateTime(2026, 12, 8, 12, 0, 0)));
		// The weekly window opens only on its start day: Wednesday the 9th is closed, and so is
		// 09:59 on a Tuesday.
		Assert.False(weekly.isOpen(new DateTime(2026, 12, 9, 12, 0, 0)));
		Assert.False(weekly.isOpen(new DateTime(2026, 12, 8, 9, 59, 0)));
	}

	[Fact]
	public void RanksFollowTheTotalExperience()
	{
		loadAll();
		MstLibraryRankupData ranks = MstData.RankupTable;
		long rank2 = ranks.GetRankFromRank(2).TotalExp;
		long rank3 = ranks.GetRankFromRank(3).TotalExp;
		Assert.Equal(1, ranks.GetRankFromExp(rank2 - 1).Rank);
		Assert.Equal(2, ranks.GetRankFromExp(rank2).Rank);
		// Halfway between the totals of rank 2 and rank 3, the ratio is 0.5 to three places. With
		// totals 100 and 300, for example, 200 gives 0.5.
		Assert.Equal(0.5f, ranks.GetNextRatio(rank2 + (rank3 - rank2) / 2), 3);
		MstRankupData last = ranks.Data[ranks.Data.Count - 1];
		// Experience beyond the last threshold stays at the last rank, whose ratio is 1.0; no row
		// follows the last rank.
		Assert.Equal(last.Rank, ranks.GetRankFromExp(last.TotalExp * 10).Rank);
		Assert.Equal(1.0f, ranks.GetNextRatio(last.TotalExp));
		Assert.Null(ranks.GetRankFromRank(last.Rank + 1));
	}

	[Fact]
	public void EnhanceTablesHoldFromTheirLevels()
	{
		loadAll();
		// A lookup returns the row with the greatest starting level not above the asked one: 9
		// gives the level-1 row, 10 the level-10 row, and 0 falls below every row.
		Assert.Equal(1, MstData.LibraryEnhanceExp.Get(RarityKind.N, 9).Level);
		Assert.Equal(10, MstData.LibraryEnhanceExp.Get(RarityKind.N, 10).Level);
		Assert.Null(MstData.LibraryEnhanceExp.Get(RarityKind.N, 0));
		Assert.Equal(10, MstData.LibraryEnhanceCoinSpend.Get(15).Level);

		int total = 0;
		int max_level = MstData.GetUnit(11000200).MaxLevel;
		// The per-level amounts from level 1 to one below the maximum add up to the table's total.
		// There is no row at the maximum level itself.
		for (int level = 1; level < max_level; level++)
		{
			total += MstData.LibraryEnhanceLevelupExp.Get(RarityKind.N, level).Exp;
		}
		Assert.Equal(total, MstData.LibraryEnhanceLevelupExp.GetTotal(RarityKind.N));
		Assert.Null(MstData.LibraryEnhanceLevelupExp.Get(RarityKind.N, max_level));

		List<MstClassChangeMaterialData> materials = MstData.LibraryClassChangeMaterialData.GetAll(RarityKind.N, CharaAttributeKind.Water);
		Assert.NotEmpty(materials);
		Assert.All(materials, m => Assert.NotNull(MstData.LibraryClassChangeListData.Get(m.MaterialKind)));
		// The L rarity has no class-change materials for water.
		Assert.Empty(MstData.LibraryClassChangeMaterialData.GetAll(RarityKind.L, CharaAttributeKind.Water));
	}

	[Fact]
	public void UnitsAreNamedAndGrowAfterTheirIds()
	{
		loadAll();
		MstUnitData unit = MstData.GetUnit(33000400);
		Assert.Equal("c_r_0004", MstData.MstIDToResName(33000400));
		Assert.Equal("c_r_0004", unit.ResName);
		// ResId maps this unit's id to itself.
		Assert.Equal(unit.Id, MstUnitData.ResId(unit.Id));
		// The HP curve runs from 1.0 at level 1 to 3.0 at the unit's maximum level.
		Assert.Equal(1.0f, unit.HpCurveData.getLevelSpanValue(1));
		Assert.Equal(3.0f, unit.HpCurveData.getLevelSpanValue(unit.MaxLevel));
		Assert.Null(MstData.GetUnit(1));
		Assert.False(MstData.LibraryUnit.Contains(1));
		Assert.Null(MstData.GetUnit(11000200).AutoSkillData);
		Assert.Equal(SkillType.Support, MstData.GetUnit(12000200).AutoSkillData.Type);
	}

	[Fact]
	public void TextsAndSoundsAreFoundByTheirKeys()
	{
		loadAll();
		// The text indexer throws on an unknown key instead of returning null.
		Assert.Throws<KeyNotFoundException>(() => MstData.LibraryTextData["no-such-key"]);
		Assert.Equal(3, MstData.LibraryTextData.GetTipsCount);
		Assert.NotEqual(MstData.LibraryTextData.GetTipsTitleText(1), MstData.LibraryTextData.GetTipsTitleText(3));
		// A sound is found by its number prefix or by its full name, and an unknown number gives
		// null.
		Assert.Equal("61_魂獲得音", MstData.SeTable.FindSingle("61"));
		Assert.Equal("61_魂獲得音", MstData.SeTable.FindSingle("61_魂獲得音"));
		Assert.Null(MstData.SeTable.FindSingle("99"));
		Assert.Null(MstData.LibraryTelopData.GetTelopData(MstLibraryTelopData.SecenKind._none_));
		// The header sizes its counters by the limit's digits.
		Assert.Equal(7, MstData.LibraryLimitData.Get(LimitType.coin).ToString().Length);
	}
}
