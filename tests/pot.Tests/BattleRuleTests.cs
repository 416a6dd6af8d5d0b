using System;
using System.Collections.Generic;
using System.IO;
using Calrivio;
using pot;
using UnityEngine;
using Xunit;

// The rules that the battles rest on, on the master data that the game has loaded by its title:
// the waves and their times, the damage and the shield, the soul crystal, the skill orbs.
public class BattleRuleTests : IDisposable
{
	readonly GameWorld world = new GameWorld(true);

	public BattleRuleTests()
	{
		world.waitFor("ui_title/title/back");
	}

	public void Dispose()
	{
		world.Dispose();
	}

	static T placeholder<T>(string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.placeholder = true;
		return go.GetComponent<T>();
	}

	static List<object> rows(params string[] json)
	{
		List<object> list = new List<object>();
		foreach (string row in json)
		{
			list.Add(MiniJSON.Json.Deserialize(row));
		}
		return list;
	}

	// Frames until the wait for the next enemy is over, in seconds.
	static float wait(WaveManager waves)
	{
		int frames = 0;
		do
		{
			Engine.runFrame();
			frames++;
		} while (!waves.MultiBattleMain() && frames < 3000);
		return frames * Time.step;
	}

	[Fact]
	public void WavesComeAtTheirTimesWithTheDrawnLevelsAndAContinueBringsOnlyTheEnemiesStillOnTheMap()
	{
		MstMapData map = new MstMapData(new Dictionary<string, object> { { "map_id", 1 }, { "encount", rows(
			"{\"mst_id\":51000300,\"min\":1,\"max\":1,\"group\":\"initial\",\"wave\":0,\"num\":1}",
			"{\"mst_id\":51000300,\"min\":1,\"max\":1,\"group\":\"wave\",\"wave\":1,\"num\":2}",
			"{\"mst_id\":52000400,\"min\":1,\"max\":1,\"group\":\"boss\",\"wave\":2,\"num\":1}") } });
		// The server drew the levels of the game's enemies.
		UsrData.createQuestGame(1000101, 1, 101);
		UsrData.GameSettings.loadJson(new Dictionary<string, object> { { "encount", rows(
			"{\"group\":\"initial\",\"unit\":{\"mst_id\":51000300,\"level\":1}}",
			"{\"group\":\"wave\",\"unit\":{\"mst_id\":51000300,\"level\":2}}",
			"{\"group\":\"wave\",\"unit\":{\"mst_id\":51000300,\"level\":3}}",
			"{\"group\":\"boss\",\"unit\":{\"mst_id\":52000400,\"level\":4}}") } });
		WWW www = new WWW("file://" + Path.Combine(ServerWorld.RepoRoot, "stubs/server/data/map/qmap_001_01.unity3d"));
		MapDataStructure cells = new MapDataStructure();
		ResMap res = new ResMap(www.assetBundle);
		cells.init(res);
		WaveManager waves = new WaveManager(map);
		waves.Init(res, cells.enemyStartPos.ToArray());

		Assert.Single(waves.InitEnemyData);
		Assert.Equal(2, waves.getWaveMax());
		Assert.Equal(3, waves.getEnemyCreateParamter(2).chara_parameter.level);
		Assert.True(waves.getEnemyCreateParamter(3).Boss);
		// The first wave after 5 s, the next of a wave 2 s after, the next wave 15 s after the last.
		waves.SerialIdSet(waves.getNextSortieEnemySerialId(-1));
		Assert.Equal(1, waves.CreateSerial);
		Assert.Equal(5f, wait(waves), 1);
		Assert.False(waves.WaveLastCheck(1));
		waves.SerialIdSet(waves.getNextSortieEnemySerialId(1));
		Assert.Equal(2f, wait(waves), 1);
		Assert.True(waves.WaveLastCheck(2));
		waves.SerialIdSet(waves.getNextSortieEnemySerialId(2));
		Assert.Equal(15f, wait(waves), 1);
		Assert.True(waves.LastEnemyCheck(3));

		// The initial enemy and the first that came have left the map: after a continue the waves
		// start again from the next still to come, as the first of its wave.
		waves.EnemyDeleteChk(0);
		waves.EnemyDeleteChk(1);
		waves.GameOverReset();
		waves.SerialIdSet(waves.getNextSortieEnemySerialId(-1));
		Assert.Equal(2, waves.CreateSerial);
		Assert.Equal(5f, wait(waves), 1);
		Assert.True(waves.isWaveSurplus());
		waves.EnemyDeleteChk(2);
		waves.EnemyDeleteChk(3);
		Assert.False(waves.isWaveSurplus());
	}

	[Fact]
	public void HitsMeetDefenceOrMagicDefenceAndADollsShieldTakesThemFirst()
	{
		TowerCharaPrefab doll = placeholder<TowerCharaPrefab>("doll");
		CharaParameter cp = new CharaParameter(MstData.GetUnit(11000200), 1);
		cp.towerExclusivePara = new TowerExclusiveParameter { shield = 50, shieldMax = 50 };
		cp.Hp = cp.maxHp;
		doll.setCardCharaParameter(cp);
		doll.Defence = 60;
		doll.MagicDefence = 30;
		doll.Cond = BaseCharaPrefab.ECond.stand;

		Assert.Equal(70, MainBattleChara.DamageValue(100, doll, false));
		Assert.Equal(85, MainBattleChara.DamageValue(100, doll, true));
		Assert.Equal(1, MainBattleChara.DamageValue(10, doll, false));
		doll.Damage(80, null);
		Assert.Equal(0, cp.towerExclusivePara.shield);
		Assert.Equal(cp.maxHp - 30, cp.Hp);
		// Held by the finger, nothing hits it.
		doll.setHoldFlag(true);
		doll.Damage(80, null);
		Assert.Equal(cp.maxHp - 30, cp.Hp);
	}

	[Fact]
	public void TheCrystalLosesAttackLessDefenceInHundredsIsInAPinchAtAThirdAndBreaks()
	{
		ControlSoulCrystal crystal = placeholder<ControlSoulCrystal>("crystal");
		crystal.Init(Vector2.zero, 9, 9, 50);
		Assert.Equal(1, crystal.Damage(80));
		Assert.Equal(3, crystal.Damage(350));
		Assert.False(crystal.isPinch);
		Assert.Equal(2, crystal.Damage(260));
		Assert.True(crystal.isPinch);
		Assert.Equal(ControlSoulCrystal.AnimePhase.damage, crystal.animePhase);
		// It takes no more than it has, and the game over waits for its break to have played.
		Assert.Equal(3, crystal.Damage(1000));
		Assert.Equal(0, crystal.Hp);
		Assert.False(crystal.isPinch);
		Assert.Equal(ControlSoulCrystal.AnimePhase.breaking, crystal.animePhase);
		world.run("wait 1.1");
		crystal.doUpdate();
		Assert.Equal(ControlSoulCrystal.AnimePhase.exit, crystal.animePhase);
		Assert.Equal(0, crystal.Damage(1000));
	}

	[Fact]
	public void ASkillTakesOrbsOfItsDollsAttributeAndRainbowOnesForThoseMissing()
	{
		SkillOrbManager orbs = placeholder<SkillOrbManager>("orbs");
		orbs.Init();
		List<int> lamps = new List<int>();
		orbs.onDpOrbCheck = list => lamps.Add(list.Count);
		// The healer's skill takes two orbs; it is of Wood.
		TowerCharaPrefab healer = placeholder<TowerCharaPrefab>("healer");
		healer.setCardCharaParameter(new CharaParameter(MstData.GetUnit(31000800), 1));

		orbs.OrbAdd(CharaAttributeKind.Wood);
		orbs.OrbAdd(CharaAttributeKind.Fire);
		Assert.False(orbs.CanSkill(healer));
		orbs.OrbAdd(CharaAttributeKind.Rainbow);
		orbs.OrbAdd(CharaAttributeKind.Rainbow);
		Assert.True(orbs.CanSkill(healer));
		orbs.OrbDelete(CharaAttributeKind.Wood, healer.SpendSkillOrbSelf);
		orbs.doCleanup();
		Assert.Equal(2, orbs.OrbCount());
		Assert.Contains(orbs.SkillOrbList, o => o.attribute == CharaAttributeKind.Fire);
		Assert.Contains(orbs.SkillOrbList, o => o.attribute == CharaAttributeKind.Rainbow);
		Assert.Equal(new[] { 1, 2, 3, 4, 2 }, lamps);

		for (int i = 0; i < SkillOrbManager.ORB_MAX; i++)
		{
			orbs.OrbAdd(CharaAttributeKind.Water);
		}
		Assert.Equal(SkillOrbManager.ORB_MAX, orbs.OrbCount());
		Assert.False(orbs.CanOrbAdd(CharaAttributeKind.Water));
	}
}
