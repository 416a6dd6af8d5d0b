/*
 * Runs the battle clear result screen as a two-level state machine. mainPhase moves through
 * treasure, rank and acquire to end, while step_phase tracks progress within each phase and is
 * reset to init whenever mainPhase changes. onLoad takes the acquired data from RuntimeData and
 * queues unit and card resources, and onLoading holds the scene until loading finishes. onInit
 * then adds the player experience, works out the ranks gained and sets up the treasure frame. Each
 * phase shows nextLog and waits for a tap through NextLog before moving on, and the end phase
 * fades to the home scene.
 */
using MiniJSON;
using pot;
using static RuntimeData;
using Calrivio;
using System.Collections.Generic;
using UnityEngine;

public class ui_GameClear : ui_template {
	[SerializeField] private ChestAcquire treasureFrame;
	[SerializeField] private UnitAcquire unitFrame;

	public enum MainPhase {
		_none = 0,
		init,
		rank,
		acquire,
		treasure,
		end,
	}
	private MainPhase main_phase = MainPhase.init;
	/// <summary>
	/// Assigning the current phase again is ignored, so step_phase is reset only on a real change.
	/// </summary>
	public MainPhase mainPhase {
		get {
			return main_phase;
		}
		set {
			if (main_phase == value) {
				return;
			}
			main_phase = value;
			step_phase = StepPhase.init;
		}
	}
	public enum StepPhase {
		_none = 0,
		init,
		treasure_main,
		rank_gaugeUp,
		rank_log,
		acquire_main,
		next,
		end,
	}
	private StepPhase step_phase = StepPhase.init;
	private int upRank;

	public GameObject nextLog;

	private float gaugeSpeed = 1f;

	public RuntimeData.BattleAcquireData acquireData = new RuntimeData.BattleAcquireData();

	public override void dispose() {
		root.restart_unlock();
		base.dispose();
	}

	protected override bool onStart() {
		return true;
	}

	protected override bool onLoad() {
		acquireData = RuntimeData._battle_acquire_temp_data;

		// With no stored result, a fresh record holding the first owned unit is used so the load
		// loop has something to request.
		if(acquireData == null) {
			acquireData = new BattleAcquireData();
			acquireData.acqUnit.Add(UsrData.Unit.Data[0]);
		}
		foreach (UsrUnitData u in acquireData.acqUnit) {
			RuntimeData.requestLoadUnit(u.MstUnitData, null);
			RuntimeData.requestLoadCard(u.MstUnitData, null);
		}
		StartCoroutine(RuntimeData.loadResource());
		return true;
	}

	protected override bool onLoading() {
		return !RuntimeData.isLoading;
	}

	protected override bool onInit() {
		root.enableAll();
		headerBar.onInit();
		Time.timeScale = 1f;
		// These fallbacks make sure acquireData and its unit list are non-null before the acquire
		// phase iterates them.
		if(acquireData == null) {
			acquireData = new BattleAcquireData();
			acquireData.playerExp = 1;
			acquireData.acqUnit = new List<UsrUnitData>();
			foreach (UsrUnitData u in pot.UsrData.Deck.Data[0].Units) {
				acquireData.acqUnit.Add(u);
			}
		}
		if(acquireData.acqUnit == null) {
			acquireData.acqUnit = new List<UsrUnitData>();
			acquireData.acqUnit.Add(UsrData.Unit.Data[0]);
		}

		int cnt = 0;
		foreach (UsrUnitData units in UsrData.Deck.Data[0].Units) {
			if (units.Level >= units.MstUnitData.MaxLevel)
				continue;
			Debug.Log(cnt + "人目経験値" + units.Exp);
			Debug.Log(cnt + "人目レベル" + units.Level);
			Debug.Log(units.MstID);
			cnt++;
		}
		
		// Rank is read before and after TotalExp grows; for example, rank 4 before and 6 after
		// gives upRank = 2, and no change gives 0.
		upRank = pot.UsrData.Status.Rank;
		pot.UsrData.Status.TotalExp += acquireData.playerExp;
		if (upRank < UsrData.Status.Rank) {
			upRank = UsrData.Status.Rank - upRank;
		} else {
			upRank = 0;
		}
		Debug.Log("player経験値：" + acquireData.playerExp);
		List<TreasureChest> chests = new List<TreasureChest>();
		TreasureChest chest = new TreasureChest();
		for (int i = 0; i < 4; ++i) {
			chests.Add(chest);
		}

		treasureFrame.baseInit(UsrData.GameResult);

		commonButtons.show(commonButtons.eState.result_clear);
		nextLog.SetActive(false);

		return	true;
	}

	protected override bool onUpdate() {
		switch (mainPhase) {
		case MainPhase.init:
			mainPhase = MainPhase.treasure;
			break;
		case MainPhase.treasure:
			DirectTreasure();
			break;
		case MainPhase.rank:
			DirectRankUp();
			break;
		case MainPhase.acquire:
			DirectAcquire();
			break;
		case MainPhase.end:
			fadeToEnd(root.sceneBattleReturn, "ui_home");
			break;
		default:
			break;
		}
		return true;
	}
	

	private void shortcutBar_onSelect(object sender, string value) {
		fadeToEnd(value);
	}


	private void DirectTreasure() {
		switch (step_phase) {
		case StepPhase.init:
			step_phase = StepPhase.treasure_main;
			break;
		case StepPhase.treasure_main:
			// Polled every frame; when ShowMain returns true the prompt appears and the phase
			// waits for a tap.
			if (treasureFrame.ShowMain()) {
				nextLog.SetActive(true);
				step_phase = StepPhase.next;
			}
			break;
		case StepPhase.next:
				NextLog(MainPhase.rank);
			break;
		default:
			break;
		}
	}

	private void RankGaugeUp() {
		step_phase = StepPhase.next;
	}

	private void RankLog() {

		step_phase = StepPhase.rank_gaugeUp;
	}

	/// <summary>
	/// A tap this frame switches mainPhase and hides the prompt; because the setter resets
	/// step_phase, the next phase starts from init.
	/// </summary>
	private bool NextLog(MainPhase nextPhase) {
		Calrivio.peripheral.Touch t = Calrivio.peripheral.Touch.Instance;

		if (t.isTaped(0)) {
			mainPhase = nextPhase;
			nextLog.SetActive(false);
			return true;
		}
		return false;
	}

	private void DirectRankUp() {
		switch (step_phase) {
		case StepPhase.init:
			step_phase = StepPhase.rank_gaugeUp;
			break;
		case StepPhase.rank_gaugeUp:
			RankGaugeUp();
			break;
		case StepPhase.rank_log:
			RankLog();
			break;
		case StepPhase.next:
			if (NextLog(MainPhase.acquire)) {
			}
			break;
		default:
			break;
		}
	}

	void AcquireMain() {
		if (unitFrame.ShowMain()) {
			nextLog.SetActive(true);
			step_phase = StepPhase.next;
		}
	}

	private void DirectAcquire() {
		switch (step_phase) {
		case StepPhase.init:
			treasureFrame.Hidden();
			List<UsrUnitData> addUnitAcquire = new List<UsrUnitData>();
			// Null entries and units without master data are skipped. Each remaining unit goes
			// into the display list, and a copy with experience 0 is appended to the owned units.
			foreach(UsrUnitData units in acquireData.acqUnit) {
				if(units == null) {
					continue;
				}
				if (units.MstUnitData == null)
					continue;
				addUnitAcquire.Add(units);
				// The JSON round trip builds new UsrUnitData objects rather than adding the
				// acquired instance itself to the owned list.
				Dictionary<string, object> json = Json.Deserialize(units.Json) as Dictionary<string, object>;
				UsrUnitData data = new UsrUnitData(json);
				data.SetExp(0);
				json = Json.Deserialize(data.Json) as Dictionary<string, object>;
				pot.UsrData.Unit.Data.Add(new UsrUnitData(json));
				Debug.Log("取得ユニットの名前" + pot.UsrData.Unit.Data[0].MstUnitData.Name);
			}
			Debug.Log("取得したユニット" + addUnitAcquire.Count);

			unitFrame.Init(addUnitAcquire);
			step_phase = StepPhase.acquire_main;
			break;
		case StepPhase.acquire_main:
			AcquireMain();
			break;
		case StepPhase.next:
			NextLog(MainPhase.end);
			break;

		default:
			break;
		}
	}
}
