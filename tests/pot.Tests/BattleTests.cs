using System;
using System.IO;
using Calrivio;
using UnityEngine;
using Xunit;

// The battle's map, routes, cost, long press and chest drops, on the engine stand-in. The maps
// are the ones that the server stand-in ships, read from their bundle files as the battle reads
// them (WWW, ResMap, MapDataStructure).
public class BattleTests : IDisposable
{
	readonly string dir = Path.Combine(Path.GetTempPath(), "pot-battle-" + Guid.NewGuid().ToString("N"));

	public BattleTests()
	{
		Engine.reset();
		Directory.CreateDirectory(dir);
	}

	public void Dispose()
	{
		Engine.reset();
		Directory.Delete(dir, true);
	}

	static MapDataStructure load(string path)
	{
		WWW www = new WWW("file://" + path);
		Assert.True(www.isDone);
		MapDataStructure map = new MapDataStructure();
		map.init(new ResMap(www.assetBundle));
		return map;
	}

	static MapDataStructure shipped(string name)
	{
		return load(Path.Combine(ServerWorld.RepoRoot, "stubs/server/data/map", name + ".unity3d"));
	}

	MapDataStructure written(params string[] rows)
	{
		string path = Path.Combine(dir, "map.unity3d");
		File.WriteAllText(path, string.Format("<map size=\"{0} {1}\" grid=\"64\"><layer location=\"0 {2}\">{3}</layer><crystal location=\"0 0\"/></map>",
			rows[0].Split(' ').Length, rows.Length, rows.Length * 64, string.Join("\n", rows)));
		return load(path);
	}

	static void assertWalkable(MapDataStructure map, ResRoute route, Point2 start)
	{
		Assert.NotNull(route);
		Assert.True(route[0] == start);
		Assert.True(route[route.Count - 1] == map.crystal);
		for (int i = 1; i < route.Count; i++)
		{
			Assert.Equal(1, Math.Abs(route[i].x - route[i - 1].x) + Math.Abs(route[i].y - route[i - 1].y));
			Assert.True(map.getRect(route[i]).isRoad);
			Assert.Equal(map.WorldPos(route[i]), route.WorldPos(i));
		}
	}

	[Fact]
	public void ShippedMapsLeadEverySortieCellToTheCrystal()
	{
		foreach (string name in new[] { "qmap_001_01", "qmap_001_02", "qmap_001_03" })
		{
			MapDataStructure map = shipped(name);
			Assert.Equal(15, map.width);
			Assert.Equal(9, map.height);
			Assert.NotEmpty(map.enemyStartPos);
			Assert.True(map.getRect(map.crystal).isSoulCrystal);
			// Rows count down the map and the screen's y up: the crystal's row r is at y = height - r.
			Assert.Equal(new Vector3(map.crystal.x, map.height - map.crystal.y, 0), map.WorldPos(map.crystal));
			Assert.True(map.ToPoint(map.WorldPos(map.crystal) + new Vector3(0.4f, -0.4f, 0)) == map.crystal);
			foreach (Point2 start in map.enemyStartPos)
			{
				assertWalkable(map, ResRoute.Create(map, start, Vector2.zero, false), start);
			}
		}
		// The cells where the tutorials have a doll put (MainUpdate) are cells for dolls.
		MapDataStructure tutorial2 = shipped("qmap_001_01");
		MapDataStructure tutorial5 = shipped("qmap_001_02");
		foreach (Point2 cell in new[] { new Point2(11, 7), new Point2(10, 6) })
		{
			Assert.True(tutorial2.getRect(cell).isSetTower);
		}
		foreach (Point2 cell in new[] { new Point2(11, 4), new Point2(6, 6), new Point2(9, 5), new Point2(9, 7), new Point2(5, 6), new Point2(4, 5) })
		{
			Assert.True(tutorial5.getRect(cell).isSetTower);
		}
	}

	[Fact]
	public void RoutesAreShortestOverTheRoadAndKeepTheWayTheEnemyFaces()
	{
		// The crystal at the top left; from the bottom right two ways of equal length go round a
		// wall: up the right side first, or left along the bottom first.
		MapDataStructure map = written(
			"1 1 1",
			"1 3 1",
			"1 1 4");
		Point2 start = map.enemyStartPos[0];
		ResRoute up = ResRoute.Create(map, start, new Vector2(0, 1), false);
		ResRoute left = ResRoute.Create(map, start, new Vector2(-1, 0), false);
		assertWalkable(map, up, start);
		assertWalkable(map, left, start);
		Assert.Equal(5, up.Count);
		Assert.Equal(5, left.Count);
		Assert.True(up[1] == new Point2(2, 1));
		Assert.True(left[1] == new Point2(1, 2));

		// Walled off, a walker has no way; a flyer crosses the walls.
		MapDataStructure walled = written(
			"1 3 4",
			"3 3 3");
		Assert.Null(ResRoute.Create(walled, walled.enemyStartPos[0], Vector2.zero, false));
		Assert.Equal(3, ResRoute.Create(walled, walled.enemyStartPos[0], Vector2.zero, true).Count);
	}

	[Fact]
	public void CostRisesAPointASecondUpToItsMaxAndCountsWhatIsSpent()
	{
		GameObject go = new GameObject("cost");
		go.placeholder = true;
		ControlCost cost = new ControlCost(3, 5, go.GetComponent<ShowValueNumberPrefab>());
		for (int i = 0; i < 29; i++)
		{
			Engine.runFrame();
			cost.doUpdate();
		}
		Assert.Equal(3, cost.CostValue);
		Engine.runFrame();
		cost.doUpdate();
		Assert.Equal(4, cost.CostValue);
		for (int i = 0; i < 120; i++)
		{
			Engine.runFrame();
			cost.doUpdate();
		}
		Assert.Equal(5, cost.CostValue);

		cost.Add(-2);
		cost.Add(-9);
		Assert.Equal(0, cost.CostValue);
		Assert.Equal(5, cost.TotalSpendCost);
		cost.Add(4);
		Assert.Equal(4, cost.CostValue);
		Assert.Equal(5, cost.TotalSpendCost);
	}

	[Fact]
	public void LongPressIsMeasuredInRealTimeWhateverTheGameSpeed()
	{
		Time.timeScale = 2f;
		MeasureTimeStructure measure = new MeasureTimeStructure();
		measure.chkTime = 1.2f * 1000f;
		measure.StartRealtime();
		for (int i = 0; i < 35; i++)
		{
			Engine.runFrame();
		}
		Assert.False(measure.ForwardRealtimeChk());
		Engine.runFrame();
		Assert.True(measure.ForwardRealtimeChk());
	}

	[Fact]
	public void AWonChestCountsOnceItsFallHasPlayedAndNotWhileStopped()
	{
		GameObject go = new GameObject("drops");
		go.placeholder = true;
		DropAnimeMain drops = go.GetComponent<DropAnimeMain>();
		System.Collections.Generic.List<pot.ContainerKind> got = new System.Collections.Generic.List<pot.ContainerKind>();
		drops.Init(c => got.Add(c));

		drops.DropItmeSetActive = false;
		drops.Add(Vector3.zero, pot.ContainerKind.gold);
		for (int i = 0; i < 60; i++)
		{
			Engine.runFrame();
			drops.doUpdate();
		}
		Assert.Empty(got);
		Assert.False(drops.GameClearCheck());

		drops.DropItmeSetActive = true;
		for (int i = 0; i < 29; i++)
		{
			Engine.runFrame();
			drops.doUpdate();
		}
		Assert.Empty(got);
		Engine.runFrame();
		drops.doUpdate();
		Engine.runFrame();
		drops.doUpdate();
		Assert.Equal(new[] { pot.ContainerKind.gold }, got);
		Assert.True(drops.GameClearCheck());
	}
}
