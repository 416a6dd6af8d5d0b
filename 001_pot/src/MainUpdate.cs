/*
 * Runs one battle scene of a tower-defence game as a phase machine. The SceneBase hooks fetch the
 * map master record, queue asset bundles and show a tips dialog while loading; onUpdate then
 * dispatches each frame on GamePhase, and setting GamePhase has side effects (BGM, animator
 * speeds, button collision), so the order of these assignments matters. In the Main phase,
 * GameMain ticks waves, battle characters, cards, items and orbs. The drag handlers turn a
 * released card, item or lifted unit into a placement, move, item use or withdrawal, with every
 * cost change going through PlayerCostCalculation. Game over offers a server-side continue that
 * resets the stage, clear sends results, and two scripted tutorials run on top by toggling the is*
 * gate flags from their ChangeStep methods.
 */
using System.Collections.Generic;
using UnityEngine;
using Calrivio;
using Calrivio.peripheral;
using pot;
using System;
using System.IO;

/// <summary>
/// Scene component. onStart stores this object in the static instance, so Instance is null until a
/// battle scene has started and afterwards points at the most recently started one.
/// </summary>
public class MainUpdate : SceneBase {
	//	最大のオーブ所持数
	private const int MaxOrbPoint = 10;

	public const int GAME_SCREEN_POS_Z = 0;
	public const string CARD_TAG_NAME = "Card";
	public const string CARD_HIT_NAME = "CardSize";
	public const string CARD_STATE_NAME = "CardState";
	
	private static MainUpdate instance;
	public static MainUpdate Instance { get { return MainUpdate.instance; } }
	
	/// <summary>
	/// Private, so other code cannot build the component with new; the engine creates it when the
	/// scene object is loaded.
	/// </summary>
	private MainUpdate() {
	}
	
	/// <summary>
	/// Phases dispatched by onUpdate. SyncStatus is -1, so LoadStage is 0 and is the value
	/// game_phase holds before onStart assigns Initialization.
	/// </summary>
	private enum PhaseKind {
		SyncStatus = -1,
		LoadStage,
		Initialization,
		ReadWait,
		StartShow,
		Main,
		Cutin,
		DollSkill,
		Menu,
		Pause,
		TutorialPause,
		TutorialPauseMain,
		GameOver,
		GameClear,
		Exit
	}
	
	/// <summary>
	/// States of the spawn loop in EnemyCreateMain: Init picks the first serial, StandBy waits for
	/// the wave timer, Effect waits for the next-enemy banner, Create spawns one enemy and returns
	/// to StandBy, and End stops spawning. BossStandBy and BossEffect insert the boss warning
	/// animation before a boss wave.
	/// </summary>
	private enum EnemyCreatePhase {
		Init,
		StandBy,
		Effect,
		BossEffect,
		Create,
		End,
		BossStandBy
	}

	#region ゲーム外部からの参照用宣言

	[SerializeField]
	protected MainCardScreen	mainCardScreen;
	[SerializeField]
	private GameStatusPane		gameStatusPane;
	[SerializeField]
	protected MainHold			mainHold;
	[SerializeField]
	protected MainMap			mainMap;
	[SerializeField]
	protected MainBattleChara	mainBattleChara;
	[SerializeField]
	protected ControlDebugButton debugButton;
	[SerializeField]
	protected ControlSoulCrystal soulCrystal;
	[SerializeField]
	protected ControlDropObject	controlDropObject;
	[SerializeField]
	protected BattleDebugMenu battleDebugMenu;

	/// <summary>
	/// Shortcuts into the status pane. DropItemIcons must hold at least five entries, because
	/// DropItemShow reads indexes 0 through 4 every frame.
	/// </summary>
	private NextEnemyShow	nextEnemyShow{ get { return gameStatusPane.NextEnemyShow; } }
	private NextWaveEnemy	nextWaveEnemyObject{ get{ return gameStatusPane.NextWaveEnemy; } }
	private DropItemCheck	dropItem_id0{ get { return gameStatusPane.DropItemIcons [0]; } }
	private DropItemCheck	dropItem_id1{ get { return gameStatusPane.DropItemIcons [1]; } }
	private DropItemCheck	dropItem_id2{ get { return gameStatusPane.DropItemIcons [2]; } }
	private DropItemCheck	dropItem_id3{ get { return gameStatusPane.DropItemIcons [3]; } }
	private DropItemCheck	dropItem_id4{ get { return gameStatusPane.DropItemIcons [4]; } }

	#region 実績制御関連
	/// <summary>
	/// 実績フラグ.
	/// </summary>
	public enum AchievementFlag
	{
		/// <summary>
		/// Each value is an index into achievementFlag, whose length of 3 matches the three values
		/// here.
		/// </summary>
		mapClear,
		allCrushing,	// 敵を全て打倒
		notDeath	// ソウルクリスタルのHP満タン
	};

	public delegate void AchievementCheck( AchievementFlag achi );

	/// <summary>
	/// Marks an achievement as lost by setting its slot to 0. Nothing in the battle sets a slot
	/// back to 1 except GameInit, so a loss lasts for the rest of the scene, across continues.
	/// mainBattleChara calls it through onAchievementCheck, and the GameClear branch of GamePhase
	/// calls it for allCrushing.
	/// </summary>
	public void incapableAchievement( AchievementFlag achi )
	{
		if( achievementFlag[(int)achi] != 0 )
		{
			achievementFlag[(int)achi] = 0;
		}
	}
	#endregion

	#region 敵撃破イベント通知
	public delegate void EnemyKillAddEvent();
	/// <summary>
	/// Subscribed to mainBattleChara.onEnemyKillAdd. The count is compared on clear with the total
	/// of wave enemies plus summonEnemy to decide the allCrushing achievement.
	/// </summary>
	public void enemyKillAdd()
	{
		overthrowEnemy++;
	}
	#endregion

	//	フィールド上の表示物
	[SerializeField]
	private UnityEngine.GameObject	mapTexObject;
	[SerializeField]
	private UnityEngine.GameObject	skillCutinObject;
	[SerializeField]
	private UnityEngine.GameObject	comebackObject;
	[SerializeField]
	private UnityEngine.GameObject	stoneNoneObject;
	[SerializeField]
	private UnityEngine.GameObject	giveupObject;
	[SerializeField]
	private UnityEngine.GameObject	gameoverObject;
	[SerializeField]
	private UnityEngine.GameObject	tipsObject;
	[SerializeField]
	private UnityEngine.GameObject	gameclearObject;
	[SerializeField]
	private UnityEngine.GameObject	pauseObject;
	[SerializeField]
	private UnityEngine.GameObject	bossanimeObject;
	[SerializeField]
	private UnityEngine.GameObject	questStartObject;
	[SerializeField]
	private UnityEngine.GameObject	questRetryObject;
	[SerializeField]
	private UnityEngine.GameObject	sortieMarkObject;
	/// <summary>
	/// Sound controller shared with the cut-in prefab (CV_Play), the battle characters and the SE
	/// calls in this class.
	/// </summary>
	[SerializeField]
	private ControlSound			control_sound;

	//	2Dカメラ掃引
	[SerializeField]
	private UnityEngine.Camera		MapCameraObject;
	[SerializeField]
	private UnityEngine.Camera		CardCameraObject;
	[SerializeField]
	private UnityEngine.Camera		BackGroundCameraObject;

	//	各オブジェクト
	[SerializeField]
	private UnityEngine.GameObject	enemySortiePosObject;
	[SerializeField]
	private UnityEngine.GameObject	gameScreenObject;
	[SerializeField]
	private UnityEngine.GameObject	statusScreenObject;
	[SerializeField]
	private UnityEngine.GameObject	allScreenObject;

	//	表示物
	[SerializeField]
	private UnityEngine.GameObject	SoulTexObject;
	[SerializeField]
	private UnityEngine.GameObject	SoulSpotObject;
	[SerializeField]
	private ShowValueNumberPrefab	nextTime;
	[SerializeField]
	private ShowValueNumberPrefab	PlayerHp;
	[SerializeField]
	private ShowValueNumberPrefab	treasureNum;
	[SerializeField]
	private GameButtons				game_buttons;
	[SerializeField]
	private GameSpeedManager		gameSpeedManager;
	[SerializeField]
	private GamePlayTime			gamePlayTime;
	[SerializeField]
	private DropAnimeMain			dropAnimeMain;	//	ドロップアイテムのアニメーション管理
	[SerializeField]
	private SortieMarkManager		sortieMarkManager;
	[SerializeField]
	private ItemManager				itemManager;
	[SerializeField]
	private SkillOrbManager			skillOrbManager;
	[SerializeField]
	private BattleWindowManager		battleWindowManager;

	//	チュートリアル用のプレハブ
	[SerializeField]
	private GameObject				speechDialogPrefab;
	[SerializeField]
	private GameObject				arrowPrefab;
	[SerializeField]
	private GameObject				downFingerPrefab;
	[SerializeField]
	private GameObject				tap_control_back;
	[SerializeField]
	private List<Transform>			arrow_pos;
	[SerializeField]
	private List<Transform>			finger_pos;
	[SerializeField]
	private CharaSprite				dami_chara_sprite;

	/// <summary>
	/// Master ID returned by CommonFunction.LeaderCharaLoad during onLoad. It is passed to
	/// itemManager.Init, and its sprite set skins the guide character in tutorial step 1.
	/// </summary>
	private int	supportMstId = 0;
	#endregion
	
	/// <summary>
	/// IDs of drops that are neither orbs nor usable items, collected in onAddItem. They are sent
	/// with the clear result and listed in the give-up dialog.
	/// </summary>
	private List<int>		getTreasureChest = new List<int>();
	/// <summary>
	/// One slot per AchievementFlag, where 1 means still achievable and 0 means lost. GameInit sets
	/// all three to 1, and the array is sent unchanged by GameClearAcquire.
	/// </summary>
	private int[]			achievementFlag = new int[3];
	/// <summary>
	/// Placeholder value; GameInit replaces it with map_info.PlaceLimit before any check reads it.
	/// </summary>
	private int				sortie_max = 5;
	//	チュートリアル用のパーティ
	private int[]			tutorialFirstPartyUnitID = new int[]{ 31000800, 11000200 };
	private int[]			tutorialFirstPartyUnitID2 = new int[]{ 31000800, 11000200, 21000500, 41000200 };
	private int[]			tutorialFirstPartyUnitID3 = new int[]{ 31000800, 11000200, 21000500, 41000200, 33000400 };
	/// <summary>
	/// Gates for parts of GameMain. All of them are true in normal play; the tutorial ChangeStep
	/// methods switch them off and on to freeze enemies, timers, costs, cards, items or unit
	/// dragging while explanations are shown.
	/// </summary>
	private bool			isMapCharaFunc = true;
	private bool			isCreateEnemyFunc = true;
	private bool			isStatusPaneShow = true;
	private bool			isPlayTimeFunc = true;
	private bool			isCharaMoved = true;
	private bool			isCostUp = true;
	private bool			isItemUse = true;
	private bool			isCardUpdate = true;
	/// <summary>
	/// true only until the first start animation finishes. GameStart uses it to pick the start
	/// animation over the retry animation after a continue, and to run the camera's surroundings
	/// pass only once.
	/// </summary>
	private bool			gameStartFlag = true;		//	最初のゲーム開始か(リトライでない)
	/// <summary>
	/// One entry per card slot, in card order. Empty deck slots stay as null so that a card number
	/// indexes the matching entry; the friend or tutorial guest unit is appended last.
	/// </summary>
	private List<CharaParameter>	towerCharaParameter;	//	キャラのパラメータ（リストで受け取ってクラスに入れる）
	/// <summary>
	/// Player number written into the command log for reassignments, item uses and removals; it
	/// stays 0 in this class.
	/// </summary>
	private int				multi_player_number = 0;
	
	private List<CharaParameter>	enemyCharaParameter;	//	エンカウント用の敵キャラの能力
	private int				overthrowEnemy;			//	打倒した敵の数
	private int				summonEnemy;			//	召喚された敵の数
	/// <summary>
	/// Counts failed orb relotteries. On reaching MaxOrbPoint it is reduced by MaxOrbPoint and a
	/// rainbow orb drops.
	/// </summary>
	private int				orbPoint;				//	オーブが出現するのに必要な撃破した敵の数
	private int				unitHnadCardNum;		//	デバッグ用の手札出現数
	private CommandoLogManager	commando_log_manager;
	

	private UnityEngine.GameObject	map_background;
	public	MapCamera				mapCameraScript;	//	2Dカメラに備え付けられているスクリプト

	#region デバッグ機能

	//	デバッグ機能表示フラグ
	public static bool debug_area = false;
	public static int debug_effect = 0;
	//	生成ウェーブの時間を短縮させるときの値
	public static float debug_wave = 1;
	public static bool debug_button_show = true;

	#endregion

	/// <summary>
	/// Static, so one grid description is shared by every instance; initMapData rebuilds it for
	/// each new battle.
	/// </summary>
	private static MapDataStructure	mapData;

	#region ゲーム・フェイズのアクセサ

	private PhaseKind		game_phase;
	private int				enemyCreateNum = 0;			//	エンカウント敵を召喚させる際に必要な変数
	private EnemyCreatePhase enemyCreatePhase;			//	敵の生成の際の変数
	private PlayerParameter player_Parameter;

	/// <summary>
	/// Timer for the long press on the fast-forward button. fastForawadingTouth arms it, and
	/// FastForawadingLongPushChk turns an expired press into a pause.
	/// </summary>
	private MeasureTimeStructure fastForawadingMesureTime;
	private bool				fastForawadingTouth = false;
	
	/// <summary>
	/// Created in initClass. Almost every game-phase method dereferences it, so nothing in the Main
	/// loop may run before GameInit.
	/// </summary>
	private	WaveManager			enemyWaveManager;
	private	HoldCharaPrefab		holdCharaData;
	private TowerCharaPrefab	touchChara;					//	持ち運びできるキャラのクラスを入れる
	private ExperiencePoint		experience;

	private BossAnime			boss_anime;
	private QuestStartAnime		quest_start;
	private QuestStartSbuPhase	quest_start_sbu_phase;

	/// <summary>
	/// true while a boss wave is active. BgmCheck reads it to choose the boss track; it is set when
	/// a boss wave is announced or spawned and cleared when the last surviving boss is deleted.
	/// </summary>
	private bool				fildBoss = false;
	/// <summary>
	/// Assigning the current value does nothing, so the side effects in each case run only on a
	/// real phase change. Repeated assignments in per-frame code are therefore harmless, but code
	/// that needs those side effects must pass through a different phase first.
	/// </summary>
	private PhaseKind GamePhase {
		get {
			return game_phase;
		}
		set {
			if( game_phase == value ) {
				return;
			}
			//	カットイン中のポーズは無効
			if( game_phase == PhaseKind.Cutin && value == PhaseKind.Pause ) {
				return;
			}
			game_phase = value;
			switch( game_phase ) {
			case PhaseKind.Initialization:
				MainUpdate.Battle_BGM_Mnager.BgmPlay();
				break;
			case PhaseKind.StartShow:
				quest_start_sbu_phase = QuestStartSbuPhase.init;
				break;
			// Undoes whatever Cutin, Pause or the tutorial pause froze: sortie marks, boss
			// animator, crystal animation, drop items and buttons. It then reselects the BGM kind
			// and resumes playback.
			case PhaseKind.Main:
				BgmCheck();
				sortieMarkManager.SortieMarkAnimatorPlay	= true;
				if( boss_anime != null ) {
					boss_anime.animator.speed				= 1f;
				}
				soulCrystal.animeSpeed						= 1f;
				dropAnimeMain.DropItmeSetActive				= true;
				ButtonCollision( true );
				MainUpdate.Battle_BGM_Mnager.BgmPlay();
				break;
			// Freezes the sortie marks, the boss animation and the drop items, but leaves the
			// buttons enabled. Setting CutinPhase to fade_in resets background_timer, and
			// GameCutin starts darkening the map from the next frame.
			case PhaseKind.Cutin:
				sortieMarkManager.SortieMarkAnimatorPlay	= false;
				if( boss_anime != null ) {
					boss_anime.animator.speed				= 0f;
				}
				mainBattleChara.CutinStartFuntion();
				dropAnimeMain.DropItmeSetActive				= false;
				ButtonCollision( true );
				MainUpdate.Battle_BGM_Mnager.BgmPlay();
				CutinPhase									= eCutinPhase.fade_in;
				break;
			// The pause dialog itself is opened by GamePause on the next onUpdate; this case only
			// freezes the field and pauses the music.
			case PhaseKind.Pause:
				mainBattleChara.PauseStartFuntion();
				battleWindowManager.GamePauseRefresh();
				sortieMarkManager.SortieMarkAnimatorPlay	= false;
				soulCrystal.animeSpeed						= 1f;
				ButtonCollision( false );
				if( boss_anime != null ) {
					boss_anime.animator.speed				= 0f;
				}
				MainUpdate.Battle_BGM_Mnager.BgmPause();
				break;
			// Freezes only the sortie mark animation. Enemies, timers and costs are stopped by the
			// tutorial gate flags, and onUpdate runs no game code in this phase.
			case PhaseKind.TutorialPause:
				sortieMarkManager.SortieMarkAnimatorPlay	= false;
				break;
			case PhaseKind.TutorialPauseMain:
				sortieMarkManager.SortieMarkAnimatorPlay	= true;
				if( boss_anime != null ) {
					boss_anime.animator.speed				= 1f;
				}
				soulCrystal.animeSpeed						= 1f;
				dropAnimeMain.DropItmeSetActive				= true;
				ButtonCollision( true );
				MainUpdate.Battle_BGM_Mnager.BgmPlay();
				break;
			// Clears the field through ScreenRefresh and starts the continue dialog chain at
			// gameover; GameOver() then runs that chain each frame.
			case PhaseKind.GameOver:
				sortieMarkManager.SortieMarkAnimatorPlay	= false;
				ScreenRefresh();
				continue_sbu_phase							= ContinueSbuPhase.gameover;
				MainUpdate.Battle_BGM_Mnager.BgmPause();
				break;
			// Example: 20 wave enemies and 2 summons make 22 needed, so 21 kills clears the
			// allCrushing flag before the result is sent.
			case PhaseKind.GameClear:
				//	クリア状況に使う
				if( overthrowEnemy < EnemyWaveManager.AllWaveEnemys + summonEnemy ) {
					incapableAchievement( AchievementFlag.allCrushing );
					Logger.battle.log("敵撃破１００％達成不可能");
				}
				sortieMarkManager.SortieMarkAnimatorPlay	= false;
				ScreenRefresh();
				NumShows();
				continue_sbu_phase							= ContinueSbuPhase.gameclear;
				MainUpdate.Battle_BGM_Mnager.BgmPause();
				break;
			default:break;
			}
		}
	}
	#endregion
	private void MainUpdate_BGM_Mnager() {
		
	}
	/// <summary>
	/// BGMを流す際の条件を作成する.
	/// ○ピンチBGM ＞ ○ボスBGM ＞ □それ以外のBGM.
	/// </summary>
	private void BgmCheck()
	{
		if( soulCrystal.isPinch ) {
			MainUpdate.Battle_BGM_Mnager.BgmChange( Battle_BGM_Mnager.BgmKind.pinch );
		} else if( fildBoss ) {
			MainUpdate.Battle_BGM_Mnager.BgmChange( Battle_BGM_Mnager.BgmKind.boss );
		} else {
			MainUpdate.Battle_BGM_Mnager.BgmChange( Battle_BGM_Mnager.BgmKind.noraml );
		}
	}
	public PlayerParameter playerParameter { get{ return player_Parameter; } }
	public WaveManager EnemyWaveManager { get{ return enemyWaveManager; } }
	public TowerCharaPrefab TouchChara { 
		get {
			return touchChara; 
		}
		set {
			touchChara = value;
		} 
	}
	public ExperiencePoint	Experience { get { return experience; } }
	/// <summary>
	/// Builds a new list from the current deck on every read, so callers may modify the result
	/// freely. Entries can be null for empty deck slots, which is why every caller checks them.
	/// </summary>
	public List<UsrUnitData> DeckUnits {
		get {
			List<UsrUnitData> datas = new List<UsrUnitData>();
			foreach( UsrUnitData data in UsrData.currentDeck.Units ) {
				datas.Add( data );
			}
			return datas;
		}
	}
	
	public ResMap resMapData { get { return map_data; } }
	
	public MstMapData	mapInfo{get{return map_info;}}
	#region マップ情報
	/// <summary>
	/// Map resource built from the map bundle in initStage; GameInit and the placement code read
	/// its layers, grid attributes and crystal location.
	/// </summary>
	private	ResMap	map_data;		//	生成するマップの情報
	private MstMapData map_info;	//	マップのマスターデータ
	#endregion
	
	/// <summary>
	/// Sum of the levels of the non-null tower parameters, computed in GameInit.
	/// </summary>
	private int			total_level;
	private TipsDialog	tips_dialog;

	/// <summary>
	/// Releases what onLoad requested. The same contains test picks either the map's own bundle or
	/// the shared fallback, so the bundle name matches the one loaded. Deck unit sprites, voices
	/// and cut-in bundles, then the sprites and voices of the map's encounter and summon units, are
	/// unloaded before screen capture stops and the base class disposes the scene.
	/// </summary>
	public override void dispose() {
		if( MstData.LibraryAsset.contains( map_info.ResourceName + "-map" ) ) {
			RuntimeData.unloadBundle( map_info.ResourceName + "-map", true );
		} else {
			RuntimeData.unloadBundle( "qmap_001_01-map", true );
		}
		
		DebugMenu.test_unloadSet();	//	デバッグ用アセットアンロード
		
		foreach( UsrUnitData unit in DeckUnits ) {
			if( unit != null ) {
				RuntimeData.unloadUnitSprite( unit.MstID );
			
				RuntimeData.unloadUnitVoice( unit.MstUnitData );
				RuntimeData.unloadBundle( unit.MstUnitData.ResName + "_cutin", true );
			}
		}
		
		foreach( MstMapEncountData encount in map_info.Encount ) {
			MstUnitData unit = MstData.GetUnit( encount.MstID );
			RuntimeData.unloadUnitSprite( encount.MstID );
			RuntimeData.unloadVoice( unit.ResName + ".2_cv" );
		}
		
		foreach( MstMapEncountData encount in map_info.SummonEncout ) {
			MstUnitData unit = MstData.GetUnit( encount.MstID );
			RuntimeData.unloadUnitSprite( encount.MstID );
			RuntimeData.unloadVoice( unit.ResName + ".2_cv" );
		}
		
		LobiService.StopCapture();
		
		base.dispose();
	}
	/// <summary>
	/// Registers the singleton and creates the command log shared by the status pane and the battle
	/// characters. A random tip is shown in front of the loading fade, with its layers unified to
	/// the fader's so the fade camera draws it. Setting Initialization starts the BGM; the stage
	/// itself is built later, when onUpdate first runs that phase.
	/// </summary>
	protected override bool onStart() {
		instance = this;
		commando_log_manager	= new CommandoLogManager();
		
		if( tips_dialog == null ) {
			// Tip ids start at 1; the upper argument is the tip count plus one, and the same
			// expression rerolls the tip in onLoading.
			int id				= Env.Random.Next( 1, MstData.LibraryTextData.GetTipsCount + 1 );
			tips_dialog			= TipsDialog.show( tipsObject, MstData.LibraryTextData.GetTipsTitleText( id ), MstData.LibraryTextData.GetTipsSentenceText( id ) );
			tips_dialog.transform.parent					= root.bodyFader.transform;
			tips_dialog.transform.localPosition				= new UnityEngine.Vector3( 0f, 0f, -10f );	//	手前に持ってくる
			//	子のレイヤーを統合する
			GameObjectCommon.ChildLayerUnifyAll( tips_dialog.gameObject, root.bodyFader.gameObject.layer );
		}
		
		Resources.UnloadUnusedAssets();
		
		GamePhase = PhaseKind.Initialization;
		return true;
	}
	
	protected override bool onRequest() {
		return base.onRequest();
	}
	
	/// <summary>
	/// Polls once per call: while an API request is in flight it returns false and is called again.
	/// The map record read here is used by onLoad, initStage and dispose, so they depend on this
	/// step having returned true first.
	/// </summary>
	protected override bool onRequesting() {
		if( !ApiService.isBusy ) {
			map_info		= MstData.LibraryQuestStage.getMap( UsrData.GameSettings.MapID );
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Queues everything the battle needs, then starts RuntimeData.loadResource as a coroutine;
	/// onLoading keeps returning false until the queue has finished. Tutorial steps 2 and 5 load
	/// fixed parties instead of the deck. Each enemy listed in the game settings loads its sprite,
	/// its voice and a name bundle, followed by the leader character and the shared EFFECTS bundle.
	/// </summary>
	protected override bool onLoad() {
		
		if( MstData.LibraryAsset.contains( map_info.ResourceName + "-map" ) ) {
			//	マップ・BGMの初期化
			RuntimeData.requestLoadBundle( map_info.ResourceName + "-map" );
		} else {
			RuntimeData.requestLoadBundle( "qmap_001_01-map" );
		}
		
		DebugMenu.test_loadSet();	//	デバッグ用アセットロード
		if( UsrData.LocalSettings.isTutorial ) {
			if( UsrData.LocalSettings.TutorialStep == 2 ) {
				foreach( int unit_id in tutorialFirstPartyUnitID ) {
					MstUnitData unit = MstData.GetUnit( unit_id );
					RuntimeData.requestLoadUnit( unit );
					RuntimeData.requestLoadCard( unit );
					RuntimeData.requestLoadVoice( unit );
					RuntimeData.requestLoadBundle( unit.ResName + "_cutin" );
				}
			} else if( UsrData.LocalSettings.TutorialStep == 5 ) {
				foreach( int unit_id in tutorialFirstPartyUnitID3 ) {
					MstUnitData unit = MstData.GetUnit( unit_id );
					RuntimeData.requestLoadUnit( unit );
					RuntimeData.requestLoadCard( unit );
					
					RuntimeData.requestLoadVoice( unit );
					RuntimeData.requestLoadBundle( unit.ResName + "_cutin" );
				}
			}
		} else {
			foreach( UsrUnitData unit in DeckUnits ) {
				if( unit != null ) {
					//	スプライトとカードのセットを読み込み
					RuntimeData.requestLoadUnit( unit.MstUnitData );
					RuntimeData.requestLoadCard( unit.MstUnitData );
					
					//	ボイスとカットインを読み込み
					RuntimeData.requestLoadVoice( unit.MstUnitData );
					RuntimeData.requestLoadBundle( unit.MstUnitData.ResName + "_cutin" );
				}
			}
			// The friend unit is loaded with the same four requests as a deck unit; the unit is
			// read from FriendUnit only after this test.
			if( UsrData.GameSettings.FriendUnit != null
				|| ( UsrData.LocalSettings.isTutorial && UsrData.LocalSettings.TutorialStep == 5 ) ) {
				UsrUnitData unit = UsrData.GameSettings.FriendUnit;
				//	スプライトとカードのセットを読み込み
				RuntimeData.requestLoadUnit( unit.MstUnitData );
				RuntimeData.requestLoadCard( unit.MstUnitData );
				
				//	ボイスとカットインを読み込み
				RuntimeData.requestLoadVoice( unit.MstUnitData );
				RuntimeData.requestLoadBundle( unit.MstUnitData.ResName + "_cutin" );
			}
		}
		foreach( UsrEncountUnitData encount in UsrData.GameSettings.Encounts.Data ) {
			MstUnitData temp = encount.UnitData.MstUnitData;
			RuntimeData.requestLoadUnit( temp );
			RuntimeData.requestLoadVoice( temp.ResName + ".2_cv" );
			//	名前を読み込み
			string name = temp.ResName + "_name";
			RuntimeData.requestLoadBundle( name );
		}
		foreach( UsrEncountUnitData encount in UsrData.GameSettings.SummonEncounts.Data ) {
			MstUnitData temp = encount.UnitData.MstUnitData;
			RuntimeData.requestLoadUnit( temp );
			RuntimeData.requestLoadVoice( temp.ResName + ".2_cv" );
			//	名前を読み込み
			string name = temp.ResName + "_name";
			RuntimeData.requestLoadBundle( name );
		}
		
		supportMstId				= CommonFunction.LeaderCharaLoad();
		
		RuntimeData.requestLoadBundle( "EFFECTS" );
		StartCoroutine( RuntimeData.loadResource() );
		
		return true;
	}
	
	private TextButton hitControl = null;

	/// <summary>
	/// Runs once per frame until loading ends. Taps are hit-tested by hand against 2D colliders
	/// through the fade camera, and the last TextButton hit keeps receiving onUpdate so its press
	/// animation can finish. When the tips dialog reports ok, its result is reset to _none_ and a
	/// new tip is shown, so the dialog stays open and simply cycles tips.
	/// </summary>
	protected override bool onLoading() {
		if( touch.isTaped( 0 ) ) {
			Vector2 z = touch.getPosition( 0 );
			// The touch position is turned into a world point at z -100 in the fade camera before
			// the overlap test.
			z = ( Vector2 )root.bodyFader.fadeCamera.ScreenToWorldPoint( new Vector3( z.x, z.y, -100 ) );	//	Unity5対応
			Collider2D collider = Physics2D.OverlapPoint( z );
			if( collider != null ) {
				hitControl = collider.gameObject.GetComponent<TextButton>();
				if( collider != null && hitControl != null ) {
					hitControl.onTaped( null, z, Vector2.zero );
				}
			} 
		}
		if( hitControl != null ) {
			hitControl.onUpdate();
		}
		
		if( tips_dialog != null && tips_dialog.result == CommonDialog.eResult.ok ) {
			int id = Env.Random.Next( 1, MstData.LibraryTextData.GetTipsCount + 1 );
			tips_dialog.ValueTitle.text		= MstData.LibraryTextData.GetTipsTitleText( id );
			tips_dialog.ValueText.text		= MstData.LibraryTextData.GetTipsSentenceText( id );
			tips_dialog.result				= CommonDialog.eResult._none_;
		}
		return !RuntimeData.isLoading;
	}
	
	/// <summary>
	/// Closes the tips dialog and disables the root UI before play starts. The phase is normally
	/// still Initialization from onStart, so the setter returns early and BgmPlay is not called a
	/// second time.
	/// </summary>
	protected override bool onInit() {
		tapEffectEnable = false;
		
		if( tips_dialog != null ) {
			tips_dialog.destroy();
			tips_dialog	= null;
		}
		root.disableAll();
		
		GamePhase				= PhaseKind.Initialization;
		return base.onInit();
	}
	
	/// <summary>
	/// Tutorial updates run before the phase switch on every frame, so a tutorial step change made
	/// there takes effect in the same frame's phase handling. The method always returns true, so
	/// the scene never ends from here; leaving goes through the Exit phase and fadeToEnd.
	/// </summary>
	protected override bool onUpdate() {
		
		if( isTutorial_2 ) {
			//	チュートリアル制御
			TutorialUpdate_2();
		} else if( isTutorial_5 ) {
			TutorialUpdate_5();
		}
		switch( GamePhase ) {
		//	同期待機状態
		case PhaseKind.SyncStatus:
			break;
		//	最新ステータスにしてステージにアクセスする
		case PhaseKind.LoadStage:
			break;
		//	ゲーム準備
		case PhaseKind.Initialization:
			initStage();	//	マップの初期化
			GameInit();
			
			//	実況中継開始
			if( !UsrData.LocalSettings.isTutorial ) {
				LobiService.StartCapture( string.Format( "{0}/{1}",
					MstData.LibraryQuestStage.getStage( map_info.StageID ).Title, map_info.Title
				), root.GetNowTime().ToString() );
			}
			fader.fadeIn();
			break;
		case PhaseKind.ReadWait:
			Logger.battle.log("ロード中");
			break;
		//	準備完了
		case PhaseKind.StartShow:
			GameStart();
			break;
		case PhaseKind.Main:
			GameMain();
			break;
		case PhaseKind.Cutin:
			GameCutin();
			break;
		case PhaseKind.DollSkill:
			GameDollSkill();
			break;
		case PhaseKind.Menu:
			GameMenu();
			break;
		case PhaseKind.Pause:
			GamePause();
			break;
		//	チュートリアル中のポーズ中　※ポーズのように動くが、ポーズ画面を出さない
		case PhaseKind.TutorialPause:
			break;
		case PhaseKind.GameOver:
			GameOver();
			break;
		case PhaseKind.GameClear:
			GameClear();
			break;
		// Restores normal time scale, which the debug speed buttons may have changed, selects this
		// map in the quest list and fades back to the home screen.
		case PhaseKind.Exit:
			Time.timeScale			= 1.0f;
			ui_quest.setSelect( UsrData.GameSettings.ReferenceMapID );
			root.restart_unlock();
			fadeToEnd( root.sceneBattleReturn, "ui_home" );
			break;
		default:
			// Any phase without a case logs an error and pauses the editor through Debug.Break.
			Logger.battle.log("例外エラー");
			Debug.Break();
			break;
		}
		return true;
	}
	
	
	
	#region マップステータス取得通知関連
	
	/// <summary>
	/// true once both user data and master data report ready.
	/// </summary>
	private bool syncStatus() {
		return UsrData.IsReady && MstData.IsReady;
	}
	
	#endregion
	
	
	/// <summary>
	/// Walks dir and every subdirectory depth first and maps each .xml file name, without
	/// extension, to its full path. If the same name appears twice, the first path found is kept
	/// and the later one is logged as a duplicate, so which file wins depends on enumeration order.
	/// A directory that does not exist adds nothing.
	/// </summary>
	private void collect_map( Dictionary<string,string> dic, string dir ){
		if( Directory.Exists( dir ) ) {
			string[] files	= Directory.GetFiles( dir, "*.xml" );
			foreach( string item in files ) {
				if( !dic.ContainsKey( Path.GetFileNameWithoutExtension( item ) ) ) {
					dic.Add(Path.GetFileNameWithoutExtension( item ), item );
				} else {
					Logger.battle.warning( string.Format( "duplicate : {0}:{1}\n->{2}",
						Path.GetFileNameWithoutExtension( item ), item,
						dic[Path.GetFileNameWithoutExtension( item )]
					) );
				}
			}
			
			string[] directorys = Directory.GetDirectories( dir );
			foreach( string directory in directorys ) {
				collect_map( dic, directory );
			}
		}
	}
	
	
	/// <summary>
	/// Uses the same fallback rule as onLoad when the map has no bundle of its own. The ResMap must
	/// be built from the bundle before unloadBundle is called, because the bundle is fetched here
	/// and nowhere else.
	/// </summary>
	private void initStage() {
		//	マップの初期化
		string mapname		= map_info.ResourceName + "-map";
		if( !MstData.LibraryAsset.contains( mapname ) ) {
			mapname			= "qmap_001_01-map";
		}
		map_data			= new ResMap( RuntimeData.GetBundle( mapname ) );
		RuntimeData.unloadBundle( mapname, false );		//	Unloadオブジェクト(initStage内でマップを読み込み、読み込みが終わったらアンロード)
	}
	
	/// <summary>
	/// Order matters. initMapData must run before initCommon, which needs the grid size; initDeck
	/// before initPlayerData, whose experience table is built from the deck; and initClass before
	/// initParameterCheck and initBattle, which use the wave manager. Reset then sets StartShow so
	/// that the next frame plays the start animation. The tutorial flags are set last, ready for
	/// GameStart to read.
	/// </summary>
	private void GameInit() {
		//	BGMの初期化
		MainUpdate.Battle_BGM_Mnager.Init( mapInfo.BgmName );
		MainUpdate.Battle_BGM_Mnager.BgmChange( Battle_BGM_Mnager.BgmKind.noraml );
		//	マップの初期化
		initMapData();
		//	共通項目の初期化
		initCommon();
		//	登録キャラ数初期化
		initDeck();
		//	エンカウントの敵を初期化
		initEncount();
		
		
		total_level = 0;
		// i counts every slot, including nulls, so unit_number always equals the card slot index.
		// Example: slots [A lv10, null, B lv5] give unit_numbers 0 and 2 and a total_level of 15.
		int i = 0;
		foreach( CharaParameter temp in towerCharaParameter ) {
			if( temp != null ) {
				CardStructure cardData	= new CardStructure();
				cardData.charaNumber	= i;
				temp.player_id			= UsrData.Status.PlayerID;
				temp.unit_number		= i;
				cardData.spriteCard		= RuntimeData.GetCardSprite( temp.mstUnit.Id ).Sprite;
				cardData.spriteBlank	= RuntimeData.GetCardFrameSprite( temp.mstUnit.Id ).Sprite;
				total_level += temp.level;
			}
			i++;
		}
		
		//	アイテムカウント初期化
		itemManager.Init( supportMstId );
		itemManager.onSelect	= item_onSelect;
		
		//	ドロップオブジェクトの初期化
		controlDropObject.Init( MapCameraObject, onAddItem );
		
		//	キャラクターウィンドウを作成
		battleWindowManager.Init( map_data );
		battleWindowManager.skillCheckEvent		= isSkillActiveCheck;
		battleWindowManager.onSkillActive		= onSkillActive;
		battleWindowManager.onTowerDelete		= SelfDeleteTower;
		
		
		//	プレイヤーパラメータの初期化
		initPlayerData();
		//	各クラスの初期化
		initClass();
		//	スキルなどのパラメータ確認
		initParameterCheck();
		
		//	カード表示の初期化
		mainCardScreen.Init( towerCharaParameter, player_Parameter.cost, player_Parameter.maxCost );
		// Handlers are added with += here only; GameOverReset does not rerun GameInit, so a
		// continue does not subscribe them a second time.
		mainCardScreen.onCardSelect			+= controlCardScreen_onSelect;
		mainHold.Init();
		mainHold.onRelease					+= controlHoldChara_onDrop;
		//	バトル管理の初期化
		initBattle();
		//	スキルオーブ所持リストの初期化
		skillOrbManager.Init();
		skillOrbManager.onDpOrbCheck		= battleWindowManager.onDpOrbUpdate;
		//	プレイ時間管理の初期化
		gamePlayTime.Init();
		//	ゲームスピード管理の初期化
		initGameSpeedManager();
		//	ゲームボタンの初期化
		initGameButton();
		//	デバッグボタンの初期化
		initDebugButton();
		//	ゲームでの操作の当たり判定をオフにしておく
		ButtonCollision( false );
		
		initMapTex();
		
		//	ゲームの早送り
		initFastForawading();
		
		//	ゲームをリセットする
		Reset();
		//	ゲームスクリーンサイズの初期化
		initGameScreenSize();
		//	出撃マークの初期化
		sortieMarkManager.Init( map_data, mapCameraScript );
		//	次の敵表示の初期化
		nextWaveEnemyObject.Init( enemyWaveManager.getWaveMax() );
		
		sortie_max				= map_info.PlaceLimit;
		gameStatusPane.SetSorite( sortie_max );
		
		//	実績を一時的に全て達成扱いにしておく
		achievementFlag[0]		= 1;
		achievementFlag[1]		= 1;
		achievementFlag[2]		= 1;
		
		//	スクロールをいつものサイズに初期化しておく
		mainHold.CharaScale = mapCameraScript.holdCharaScale( ui_root.instance.controlCamera );
		
		//	出現するキャラを召喚
		InitialEnemyPut();
		
		// Map number 2 runs the tutorial 5 script; every other tutorial map number, including 1,
		// runs the tutorial 2 script.
		if( UsrData.GameSettings.GameType == pot.UsrGameRequest.eGameType.eTutorial ) {
			int tutorial	= MstData.ReferenceMapIdConvertMapNumber( UsrData.GameSettings.ReferenceMapID );
			switch( tutorial ) {
			case 2:
				isTutorial_5	= true;
				break;
			case 1:
			default:
				isTutorial_2	= true;
				break;
			}
		}
	}

	#region ゲーム内パラメータ
	/// <summary>
	/// Shared by the first start and by a continue. It returns the BGM to normal, clears boss
	/// state, restarts the spawn loop at Init and sets StartShow, whose setter case also resets the
	/// start-animation sub-phase.
	/// </summary>
	private void Reset() {
		MainUpdate.Battle_BGM_Mnager.BgmChange( Battle_BGM_Mnager.BgmKind.noraml );
		enemyCreateNum			= 0;
		fildBoss				= false;
		nextEnemyShow.UnitShow	= true;
		enemyCreatePhase		= EnemyCreatePhase.Init;
		GamePhase				= PhaseKind.StartShow;
	}
	#endregion
	
	/// <summary>
	/// Rebuilds the shared grid data, then connects the map touch events to the release handlers
	/// further down; mainMap also receives the battle effect factory so map actions can spawn
	/// effects.
	/// </summary>
	private void initMapData() {
		//	マップの情報を確保しておく
		mapData				= new MapDataStructure();
		mapData.init( map_data );
		
		//	マップにタッチした際などの挙動の監視を初期化
		mainMap.Init( map_data, mainBattleChara.BattleEffectCreate );
		mainMap.onMapSelect			+= controlMap_onMapSelect;
		mainMap.onMapMove			+= controlMap_onMapMove;
		mainMap.onMapFocusRelease	+= controlMap_onFocusMapRelease;
		mainMap.onMapOutofRelease	+= controlMap_onOutofMapRelease;
		mainMap.onMapHandDrop		+= controlMap_onHandDrop;
		
	}

	
	/// <summary>
	/// Requires mapData from initMapData, because its width and height are handed to CommonFunction
	/// together with a fixed point of (0, 9).
	/// </summary>
	private void initCommon() {
		//	毎回使う用のオブジェクトを作成
		Vector2 point_pos;
		point_pos.x			= 0;
		point_pos.y			= 9;
		GameObjectCommon.Init( gameScreenObject, statusScreenObject, allScreenObject, null, MapCameraObject );
		CommonFunction.Init( mapData.width, mapData.height, point_pos );
	}
	
	#region 初期化処理
	/// <summary>
	/// Builds the tower parameter list in card slot order. Tutorial step 2 gives two level-1 units
	/// with UnitIDs 0 and 1 followed by six nulls, for 8 slots. Tutorial step 5 gives four units
	/// with UnitIDs 0 to 3, the first at level 5, then four nulls and a level-20 guest with UnitID
	/// 4, for 9 slots. Normal play copies the deck, keeping nulls, and appends the friend unit if
	/// there is one. Slot 0 must be non-null, because it is marked as leader at the end.
	/// </summary>
	private void initDeck() {
		towerCharaParameter	= new List<CharaParameter>();
		CharaParameter		charaParameter = new CharaParameter();
			
		int id = 0;
		if( UsrData.LocalSettings.isTutorial ) {
			if( UsrData.LocalSettings.TutorialStep == 2 ) {
				foreach( int unit_id in tutorialFirstPartyUnitID ) {
					MstUnitData mstUnit = MstData.GetUnit( unit_id );
					charaParameter = new CharaParameter( mstUnit, 1 );
					charaParameter.usrUnit = new UsrUnitData( charaParameter, 1, 0 );
					charaParameter.usrUnit.UnitID	= id ++;
					charaParameter.towerExclusivePara = new TowerExclusiveParameter();
					towerCharaParameter.Add( charaParameter );
				}
				towerCharaParameter.Add( null );
				towerCharaParameter.Add( null );
				towerCharaParameter.Add( null );
				towerCharaParameter.Add( null );
				towerCharaParameter.Add( null );
				towerCharaParameter.Add( null );
				
			} else if( UsrData.LocalSettings.TutorialStep == 5 ) {
				foreach( int unit_id in tutorialFirstPartyUnitID2 ) {
					MstUnitData mstUnit = MstData.GetUnit( unit_id );
					if( id == 0 ) {
						charaParameter = new CharaParameter( mstUnit, 5 );
						charaParameter.usrUnit = new UsrUnitData( charaParameter, 5, 0 );
					} else {
						charaParameter = new CharaParameter( mstUnit, 1 );
						charaParameter.usrUnit = new UsrUnitData( charaParameter, 1, 0 );
					}
					
					charaParameter.usrUnit.UnitID	= id ++;
					charaParameter.towerExclusivePara = new TowerExclusiveParameter();
					towerCharaParameter.Add( charaParameter );
				}
				towerCharaParameter.Add( null );
				towerCharaParameter.Add( null );
				towerCharaParameter.Add( null );
				towerCharaParameter.Add( null );
			}
		} else {
		
			foreach( UsrUnitData temp in DeckUnits ) {
				if( temp != null ) {
					charaParameter = new CharaParameter( temp );
					charaParameter.towerExclusivePara = new TowerExclusiveParameter();
					towerCharaParameter.Add( charaParameter );
				} else {
					towerCharaParameter.Add( null );
				}
			}
		}
		// The guest unit is appended after the padding so that it is the last entry;
		// initParameterCheck reads the last entry's auto skill as it would a friend's.
		if( UsrData.LocalSettings.isTutorial ) {
			if( UsrData.LocalSettings.TutorialStep == 5 ) {
				MstUnitData mstUnit	= MstData.GetUnit( 33000400 );
				charaParameter		= new CharaParameter( mstUnit, 20 );
				charaParameter.usrUnit				= new UsrUnitData( charaParameter, 20, 0 );
				charaParameter.usrUnit.UnitID		= 4;
				charaParameter.towerExclusivePara	= new TowerExclusiveParameter();
				towerCharaParameter.Add( charaParameter ); 
			}
		} else if( UsrData.GameSettings.FriendUnit != null ) {
			UsrUnitData uusit		= UsrData.GameSettings.FriendUnit;
			charaParameter			= new CharaParameter( uusit );
			charaParameter.towerExclusivePara = new TowerExclusiveParameter();
			towerCharaParameter.Add( charaParameter );
		}
		
		towerCharaParameter[0].leader		= true;
		
	}
	
	//	エンカウントの敵を作成
	private void initEncount(){
		// One parameter per map encounter, at the encounter's Min level, with its move type taken
		// from the doll type table and its move speed from the unit master.
		enemyCharaParameter				= new List<CharaParameter>();
		foreach( MstMapEncountData encountData in map_info.Encount ) {
			CharaParameter charaParameter = new CharaParameter();
			charaParameter = new CharaParameter( MstData.GetUnit( encountData.MstID ), encountData.Min );
			charaParameter.moveType=MstData.LibraryDollTypeData.Get( charaParameter.dollAttackType ).MoveType;
			charaParameter.moveSpeed = MstData.GetUnit( encountData.MstID ).MoveSpeedValue;
			enemyCharaParameter.Add( charaParameter );
		}
	}
	
	/// <summary>
	/// Crystal HP and maximum both come from the map, and the starting cost is the map's StartCost
	/// under a cap of 100000. The experience table is built over towerCharaParameter, so initDeck
	/// must already have run.
	/// </summary>
	private void initPlayerData() {
		player_Parameter						= new PlayerParameter();
		player_Parameter.hp						= map_info.SoulCrystalHp;
		player_Parameter.maxHp					= player_Parameter.hp;
		player_Parameter.level					= UsrData.Status.Rank;
		player_Parameter.maxCost				= 100000;	//	10万
		player_Parameter.cost					= map_info.StartCost;
		player_Parameter.getMoney				= 0;
		player_Parameter.getSoul				= 0;
		experience								= new ExperiencePoint();
		experience.Init( towerCharaParameter );
	}
	
	//	各種クラスの初期化
	private void initClass() {
		// The wave manager is created from the map record and given the enemy start cells; each
		// time it picks the next enemy, the status pane's preview is refreshed through
		// onSetNextShowEnemy.
		enemyWaveManager						= new WaveManager( map_info );
		enemyWaveManager.Init( map_data, mapData.enemyStartPos.ToArray() );
		enemyWaveManager.onSetNextShowEnemy		= nextEnemyShow.setNextEnemyData;
		
		//	ゲーム内全体の処理クラス
		gameStatusPane.Init( enemyWaveManager, onAddItem, commando_log_manager );
		
		//	ドロップアイテムのアニメーションを生成してくれる
		dropAnimeMain.Init( onSoulGetEvent );
	}
	
	//	バトル関連の初期化
	private void initBattle() {
		//	ｿｳﾙｸﾘｽﾀﾙの初期化
		Vector2 soulCrystal_pos	= map_data.Attribute.convertLocation( map_data.CrystalLocation.x, map_data.CrystalLocation.y );
		soulCrystal.Init( soulCrystal_pos, player_Parameter.hp, player_Parameter.maxHp, map_info.SoulCrystalDefence );
		
		mainBattleChara.onTowerCharaDelete		+= controlTowerChara_onDelete;
		mainBattleChara.onEnemyCharaDelete		+= controlEnemyChara_onDelete;
		mainBattleChara.onDropEvent				+= controlEnemyChara_onDropChk;
		mainBattleChara.onTowerSelect			+= controlTowerChara_onSelect;
		mainBattleChara.onTowerTaped			+= controlTowerChara_onTaped;
		mainBattleChara.onSkill_CharaCutin		+= onSkill_CharaCutin;
		mainBattleChara.onAchievementCheck		+= incapableAchievement;
		mainBattleChara.onEnemyKillAdd			+= enemyKillAdd;
		mainBattleChara.onOrbCreate				+= onOrbCreate;
		mainBattleChara.onGetCost				+= onCostValue;
		mainBattleChara.onGetOrb				+= onOrbValue;
		mainBattleChara.onSkillCostGet			+= onSkillCostGet;
		mainBattleChara.onCreateEnemy			+= Debug_CreateEnemyTest;		
		mainBattleChara.onPsychicsAttack		+= Psychics_UnitPosChange;
		mainBattleChara.onTeleportMove			+= ProjectileCancel;
		mainBattleChara.onHariteAttack			+= HariteAttack_UnitEvacuation;
		
		mainBattleChara.Init( mapData, enemyWaveManager, soulCrystal, resMapData, control_sound, commando_log_manager );
	}
	
	//	ゲームスピード管理を初期化
	private void initGameSpeedManager() {
		gameSpeedManager.Init();
	}
	
	//	ゲームボタンを初期化
	private void initGameButton() {
		// The game buttons receive the hand power-up action; the fast-forward and pause taps go to
		// the handlers below.
		game_buttons.Init( UnitCreateHandCard );
		game_buttons.fastForwarding.onTapedEvent	= fastForwarding_onGameButton;
		game_buttons.pause.onTapedEvent				= pause_onGameButton;
	}
	//	デバッグ用のボタンを初期化
	private void initDebugButton() {
		debugButton.Init();
	}
	
	/// <summary>
	/// Places the map sprite object at the first layer's location scaled by 1/64, shifted by half a
	/// unit. Example: location (640, 320) gives (10, 5) and a placement at (9.5, 5.5, 0). After
	/// being parented under the game screen, its scale is reset to one.
	/// </summary>
	private void initMapTex() {
		Vector3 temp		= (Vector3) map_data.Layers[0].Location / 64;
		map_background		= Instantiate( map_data.MapObject,
			new Vector3( temp.x - 0.5f, temp.y + 0.5f, 0f ), Quaternion.identity ) as GameObject;
		map_background.SetActive( true );
		GameObjectCommon.GameScreenParent( map_background );	//	ゲーム画面の親になるオブジェクトに入れ込む
		map_background.transform.localScale = Vector3.one;
	}
	
	//	ゲームの早送りの初期化
	private void initFastForawading() {
		// chkTime is set to 1200. FastForawadingLongPushChk compares the elapsed real time since
		// StartRealtime against it to detect a long press.
		fastForawadingMesureTime		= new MeasureTimeStructure();
		fastForawadingMesureTime.chkTime	= 1.2f * 1000f;
		fastForawadingTouth					= false;
	}
	
	//	ゲーム画面サイズを初期化
	private void initGameScreenSize() {
		// mapCameraScript is first assigned here; sortieMarkManager.Init, the hold scale and the
		// start animation all read it afterwards.
		mapCameraScript		= MapCameraObject.GetComponent<MapCamera>();
		mapCameraScript.InitCameraSize( map_data.Attribute, MapCameraObject, false );
	}
	#region 初期化パラメータ確認
	/// <summary>
	/// Applies the auto skill of slot 0, the leader, and of the last slot when it is filled, which
	/// is the friend or guest unit when one was appended.
	/// </summary>
	private void initParameterCheck() {
		AutoSkillParameter( towerCharaParameter[0].mstUnit.AutoSkillData );
		if( towerCharaParameter[towerCharaParameter.Count - 1] != null) {
			AutoSkillParameter( towerCharaParameter[towerCharaParameter.Count - 1].mstUnit.AutoSkillData );
		}
	}
	//	オートスキルチェック
	private void AutoSkillParameter( MstSkillData skill ) {
		if( skill == null ) {
			return;
		}
		switch( skill.Type ) {
			case SkillType.Attack:
			case SkillType.Defense:
			case SkillType.Recovery:
				break;
			case SkillType.Disability:
				foreach( CharaParameter temp in enemyWaveManager.EnemyCharaParameters ) {
					if( temp == null ) {
						continue;
					}
					CharaParameter cp = temp;
					BattleStatusEffectManager.AutoSkillEffectCalculate( skill, ref cp );
				}
				break;
			case SkillType.Support:
				foreach( CharaParameter temp in towerCharaParameter ) {
					if( temp == null ) {
						continue;
					}
					CharaParameter cp = temp;
					BattleStatusEffectManager.AutoSkillEffectCalculate( skill, ref cp );
				}
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// 最初から召喚された状態で現れる敵を配置する..
	/// </summary>
	private void InitialEnemyPut()
	{
		if( enemyWaveManager.InitEnemyData != null ) {
			foreach( WaveStructure wave in enemyWaveManager.InitEnemyData ) {
				if( wave == null ) {
					continue;
				}
				if( wave.charaParam == null || wave.charaParam.Hp <= 0 ) {
					continue;
				}
				mainBattleChara.controlEnemyChara.Add( map_data, wave.sortiePos, wave.charaParam );
			}
		}
	}
	#endregion
	#endregion
	#region ゲーム開始時の処理
	#endregion
	
	/// <summary>
	/// One frame of normal play. The game-over check runs before the clear check, so a frame that
	/// reaches zero crystal HP cannot also clear. A phase change made by those checks does not stop
	/// the rest of this frame, which still updates every system once. The is* gates let the
	/// tutorials freeze individual systems.
	/// </summary>
	private void GameMain() {
		//　数値表示処理の更新
		NumShows();
		//	ゲームオーバー判断
		GameOverChk();
		//	ゲームクリア判定
		GameClearChk();
		//	ドロップアイテムのアニメーションを更新する
		dropAnimeMain.doUpdate();
		
		//	新規敵キャラ生成処理
		if( isCreateEnemyFunc ) {
			EnemyCreateMain();
		}
		//	ステータス更新
		if( isStatusPaneShow ) {
			gameStatusPane.doUpdate();
		}
		//	プレイ時間加算
		if( isPlayTimeFunc ) {
			gamePlayTime.doUpdate();
		}
		
		//	タッチ管理
		MainTouchChk();
		
		//	テロップの表示を更新
		gameStatusPane.AcquireTelopManager.doUpdate();
		
		//	BGMの状態をチェック
		BgmCheck();
		control_sound.BgmVolCheck();
		
		
		Calrivio.peripheral.Touch	touch		= Calrivio.peripheral.Touch.Instance;
		// ドロップしているオブジェクトの管理
		controlDropObject.doUpdate();
		
		//	ソウルクリスタルの表示更新
		soulCrystal.doUpdate();

		//	ウィンドウを更新
		battleWindowManager.doUpdate();

		if( isMapCharaFunc ) {
			mainBattleChara.doUpdate();
		}
		//	持ち歩きキャラを更新する
		mainHold.controlHoldChara.doUpdate();
		
		//　カード画面上のコストの自動更新処理
		if( isCostUp ) {
			mainCardScreen.contorlCost.doUpdate();
		}
		//	チュートリアル中はコスト表示だけ更新する
		if( isTutorial_2 || isTutorial_5 ) {
			mainCardScreen.contorlCost.doUpdate_show();
		}
		
		skillOrbManager.doUpdate();
		skillOrbManager.doCleanup();
		//	カード画面の制御メイン
		mainCardScreen.doUpdate();
		// Passes true once the number of placed towers has reached the map's placement limit,
		// which blocks placing further cards.
		mainCardScreen.SortieMaxCheck( sortie_max <= mainBattleChara.TowerExistenceCount() );
		
		//　カードの表示物を更新
		if( isCardUpdate ) {
			mainCardScreen.contorlCard.Single_doUpdate();
		}
		
		//　アイテム
		if( isItemUse ) {
			itemManager.doUpdate();
		}
		
		//	マップ上の操作を更新
		mainMap.contorlMap.doUpdate();

		//	持ち歩きキャラを離す操作
		if( touch.isReleased(0) && mainHold.controlHoldChara.HoldCharaCount >= 1 ) {
			mainHold.controlHoldChara.ReleaseFunc();
		}
		if( holdCharaData != null ) {
			mainCardScreen.contorlCard.ReleaseFunc();
			holdCharaData = null;
		}
		
		//	マップ上の表示更新
		if( mainHold.controlHoldChara != null && mainHold.controlHoldChara.HoldCharaCount > 0 ) {
			mainMap.contorlMap.FramePutUpdate( mainHold.controlHoldChara.NowHoldChara );
		}
		
		if( mainHold.controlHoldChara != null && mainHold.controlHoldChara.HoldCharaCount > 0 ) {
			mainMap.contorlMap.CharaPutPosUpdate( mainHold.controlHoldChara.NowHoldChara );
		}
	
		if( mapCameraScript != null ) {
			mapCameraScript.ScrollUpdate();
		}
		if( isCharaMoved ) {
			CharaTouch();
		}
	}
	
	
	#region 数値表示制御
	/// <summary>
	/// ゲーム画面内の数値表示を変更する.
	/// </summary>
	private void NumShows()
	{
		treasureNum.ValueChange( player_Parameter.getSoul );
		DropItemShow();
		
		PlayerHp.ValueChange( soulCrystal.Hp );
		
		nextWaveEnemyObject.TimePointUpdate( enemyWaveManager.getElapsedTime() );
		gameStatusPane.SetSorite( sortie_max - mainBattleChara.TowerExistenceCount() );
	}
	
	//　手札のユニットを強化する
	private	void UnitCreateHandCard() {
		mainCardScreen.contorlCard.UnitPowerUp();
	}
	
	/// <summary>
	/// The first four icons show the wood, bronze, silver and gold chest counts; the fifth is
	/// always given 0.
	/// </summary>
	private void DropItemShow() {
		dropItem_id0.ValCheck( player_Parameter.getTreasure.woodChest );
		dropItem_id1.ValCheck( player_Parameter.getTreasure.bronzeChest );
		dropItem_id2.ValCheck( player_Parameter.getTreasure.silverChest );
		dropItem_id3.ValCheck( player_Parameter.getTreasure.goldChest );
		dropItem_id4.ValCheck( 0 );
	}
	
	#endregion
	
	#region ゲームクリアした時とゲームオーバー時

	
	/// <summary>
	/// ゲームオーバーを判断する.
	/// </summary>
	private void GameOverChk() {
		//	ソウルクリスタルの体力低下チェック
		if( soulCrystal.Hp > 0 ) {
			return;
		}
		//	ゲームオーバー演出開始
		GamePhase				= PhaseKind.GameOver;
		//	ソウルクリスタルのアニメーションが終了していない
		if( soulCrystal.animePhase != ControlSoulCrystal.AnimePhase.exit ) {
			return;
		}
		GamePhase				= PhaseKind.GameOver;
	}
	/// <summary>
	/// ゲームクリアを判断する.
	/// </summary>
	private void GameClearChk() {
		if( GamePhase == PhaseKind.GameOver ) {
			return;
		}
//		ウェーブ全滅
		if( enemyWaveManager.isWaveSurplus() ) {
			return;
		}
//		ドロップアイテムのアニメーションが終了していない
		if( !dropAnimeMain.GameClearCheck() ) {
			return;
		}
//		バトルキャラ側のクリア条件
		if( !mainBattleChara.GameClearCheck() ) {
			return;
		}
//		全ての判定を満たしたらクリアとなる
		GamePhase				= PhaseKind.GameClear;
	}
	#endregion

	#region ゲームステート変更処理
	#region 敵生成処理
	/// <summary>
	/// エンカウント敵キャラを生成する.
	/// </summary>
	public void EnemyCreateMain() {
		//	敵出現サイン更新
		if( enemyWaveManager.multi_NowWave != null && enemyWaveManager.multi_NowWave.SortieMarkShow ) {
			if( enemyWaveManager.multi_CreateWaveTimer <= 0.3
				|| enemyCreatePhase == EnemyCreatePhase.BossStandBy ) {
				
			} else if( enemyWaveManager.multi_CreateWaveTimer < 3f
				&& enemyWaveManager.multi_CreateWaveTimer > 0.3
				&& enemyWaveManager.multi_NowWave != null ) {
				sortieMarkManager.Add( enemyWaveManager.multi_NowSortiePoint.x, enemyWaveManager.multi_NowSortiePoint.y );
			}
		}
		sortieMarkManager.doUpdate();
		
		
		switch( enemyCreatePhase ) {
		//	初期化
		case EnemyCreatePhase.Init:
			//	現在出現中の敵を全て消す
			EnemyWaveManager.InitNextShowEnemy();
			
			//	まずはウェーブ数を加算する
			int id						= EnemyWaveManager.getNextSortieEnemySerialId( -1 );
			EnemyWaveManager.SerialIdSet( id );
			
			WaveManager.EnemyCreateParameter createParameter
										= enemyWaveManager.getEnemyCreateParamter( id );
			WaveStructure waveStructure	= EnemyWaveManager.getWaveStructure( id );
			if( waveStructure != null ) {
				nextWaveEnemyObject.CountReset( waveStructure.waveIntervalTime );
				nextWaveEnemyObject.PointShow		= true;
			}
			//	次に出現する敵を表示したら、最初はボスチェックを行う
			nextEnemyShow.condStay();
			enemyCreatePhase	= EnemyCreatePhase.StandBy;
			//　次の敵にボスがいたら
			if( createParameter != null && createParameter.Boss ) {
				nextEnemyShow.UnitShow			= false;
				fildBoss						= true;
				BgmCheck();
				enemyCreatePhase				= EnemyCreatePhase.BossEffect;
			}
			break;
		// Waits until the wave manager reports that the next spawn is due, then hides the
		// countdown and starts the next-enemy banner animation that Effect waits on.
		case EnemyCreatePhase.StandBy:
			//	戦闘開始トリガー
			if( enemyWaveManager.MultiBattleMain() ) { 
				nextWaveEnemyObject.PointShow	= false;
				nextEnemyShow.condMove();
				enemyCreatePhase
										= EnemyCreatePhase.Effect;
			}
			break;
		// Waits while the battle side still reports isBossCreateCheck, then starts the boss
		// warning.
		case EnemyCreatePhase.BossStandBy:
			
			if( mainBattleChara.controlEnemyChara.isBossCreateCheck ) {
				break;
			}
			fildBoss						= true;
			
			BgmCheck();
			enemyCreatePhase				= EnemyCreatePhase.BossEffect;
			break;
		// Shows the boss warning once, under the all-screen object and on its layer, and waits for
		// it to end. It then destroys the animation, goes back to StandBy and restores the
		// next-enemy preview; in tutorial 5 the end of the warning also advances the script.
		case EnemyCreatePhase.BossEffect:
			
			if( boss_anime == null ) {
				boss_anime			= BossAnime.show( bossanimeObject );
				boss_anime.transform.parent	= allScreenObject.transform;
				boss_anime.gameObject.layer	= allScreenObject.layer;
				GameObjectCommon.ChildLayerUnifyAll( boss_anime.gameObject, allScreenObject.layer );
				Vector3			pos					= new Vector3();
				
				pos.x				= 0;
				pos.y				= 25.75f;
				pos.z				= -15;
				pos					= Vector3.zero;
				boss_anime.transform.localPosition		= pos;
			} else if( boss_anime.isEnd ) {
				enemyCreatePhase				= EnemyCreatePhase.StandBy;
				boss_anime.destroy();
				boss_anime						= null;
				nextEnemyShow.UnitShow			= true;
				
				if( isTutorial_5 ) {
					tutorial_scene_5.StepAdd();
				}
			}
			break;
		case EnemyCreatePhase.Effect:
			
			if( nextEnemyShow.isEnd ) {
				enemyCreatePhase				= EnemyCreatePhase.Create;
			}
			break;
		// Spawns the enemy for the current serial. A null parameter means nothing is left, so the
		// loop ends. Gate enemies go through the summon path, which builds their own route; others
		// are added at the sortie point.
		case EnemyCreatePhase.Create:
			WaveManager.EnemyCreateParameter	cp	= EnemyWaveManager.getEnemyCreateParamter( EnemyWaveManager.CreateSerial );
			if( cp == null ) {
				enemyCreatePhase			= EnemyCreatePhase.End;
			} else {
				if( cp.Boss ) {
					fildBoss				= true;
				}
				if( cp.Gate ) {
					Vector2 temp			= map_data.Attribute.convertLocation( enemyWaveManager.multi_NowSortiePoint.x, enemyWaveManager.multi_NowSortiePoint.y );
					Debug_CreateEnemyTest( temp, cp.chara_parameter, SummonCreateEnemyKind.gate, temp );
				} else {
					mainBattleChara.controlEnemyChara.Add( map_data, enemyWaveManager.multi_NowSortiePoint, cp.chara_parameter );
				}
				
				// The last-enemy and wave-end tests must be read before SerialIdSet, because they
				// query the serial that has just been spawned.
				int nextId						= EnemyWaveManager.getNextSortieEnemySerialId( EnemyWaveManager.CreateSerial );
				
				//	ウェーブの最大敵数カウントのために使われている
				bool last_enemy					= EnemyWaveManager.LastEnemyCheck( EnemyWaveManager.CreateSerial );
				bool wave_last					= EnemyWaveManager.WaveLastCheck( EnemyWaveManager.CreateSerial );
				
				EnemyWaveManager.SerialIdSet( nextId );
				
				if( enemyWaveManager.SerialWavePresent( EnemyWaveManager.CreateSerial ) > 0 ) {
					nextWaveEnemyObject.NowWaveChange( enemyWaveManager.SerialWavePresent( EnemyWaveManager.CreateSerial ) );
				}
				enemyWaveManager.SetNextShowEnemy( EnemyWaveManager.CreateSerial );
				
				enemyCreatePhase				= EnemyCreatePhase.StandBy;
				// At the end of a wave, CreateSerial already points at the next wave's first
				// enemy. A boss there makes the loop wait in BossStandBy with the preview hidden,
				// and the countdown is restarted with that wave's interval.
				if( wave_last ) {
					int waveid					= EnemyWaveManager.CreateSerial;
					WaveManager.EnemyCreateParameter	nextCreateParameter
												= EnemyWaveManager.getEnemyCreateParamter( waveid );
					//	次の敵ウェーブの中でボス検索
					if( nextCreateParameter != null ) {
						if( nextCreateParameter.Boss ) {
							nextEnemyShow.UnitShow	= false;
							enemyCreatePhase		= EnemyCreatePhase.BossStandBy;
							
							if( isTutorial_5 ) {
								switch( tutorial_scene_5.Phase ) {
								// In tutorial 5, a boss wave reached while the script is at step13
								// stops enemy creation and switches the script to its step 7
								// handler.
								case newtutorial_5_1.TutorialPhase.step13:
									isCreateEnemyFunc	= false;
									TutorialStep5		= Tutorial5Phase.step7;
									break;
								}
							}
						}
						
						WaveStructure ws	  = EnemyWaveManager.getWaveStructure( waveid );
						if( ws != null ) {
							nextWaveEnemyObject.CountReset( ws.waveIntervalTime );
							nextWaveEnemyObject.PointShow = true;
						}
					}
				}
				// After the final enemy the preview is hidden, the wave counter is pinned to the
				// maximum and the loop stops in End.
				if( last_enemy ) {
					nextEnemyShow.condHide();
					enemyCreatePhase			= EnemyCreatePhase.End;
					nextWaveEnemyObject.NowWaveChange( enemyWaveManager.getWaveMax() );
				}
			}
			break;
		case EnemyCreatePhase.End:
			
			break;
		default:
			Logger.battle.log("敵の生成処理でエラー");
			Debug.Break();
			break;
		}
	}
	#endregion
	
	#region ゲーム開始時の処理
	private enum QuestStartSbuPhase {
		_none	= 0,
		init	= 1,
		show	= 2,
		end		= 3
	}
	/// <summary>
	/// ゲーム開始時の処理. 演出
	/// </summary>
	private void GameStart() {
		switch( quest_start_sbu_phase ) {
		case QuestStartSbuPhase._none:
			quest_start_sbu_phase = QuestStartSbuPhase.init;
			break;
		case QuestStartSbuPhase.init:
			mapCameraScript.SurroundingsStart();
			soulCrystal.MarkAnimePlay();
			if( quest_start != null ) {
				GameObject.Destroy( quest_start.gameObject );
				quest_start						= null;
			}
			if( gameStartFlag ) {
				quest_start						= QuestStartAnime.show( questStartObject );
			} else {
				quest_start						= QuestStartAnime.show( questRetryObject, QuestStartAnime.eStatus.open_in );
			}
			quest_start.transform.parent		= transform;
			quest_start_sbu_phase				= QuestStartSbuPhase.show;
			break;
		case QuestStartSbuPhase.show:
			if( gameStartFlag ) {
				mapCameraScript.SurroundingsUpdate();
			}
			if( quest_start == null ) {
				if( gameStartFlag ) {
					quest_start					= QuestStartAnime.show( questStartObject );
				} else {
					quest_start					= QuestStartAnime.show( questRetryObject, QuestStartAnime.eStatus.open_in );
				}
			} else if( quest_start.isEnd ) {
				gameStartFlag					= false;
				quest_start_sbu_phase			= QuestStartSbuPhase.end;
				soulCrystal.MarkAnimeClose();
				if( isTutorial_2 ) {
					GamePhase					= PhaseKind.TutorialPause;
					TutorialStep2				= Tutorial2Phase.step1;
				} else if( isTutorial_5 ) {
					GamePhase					= PhaseKind.TutorialPause;
					TutorialStep5				= Tutorial5Phase.step1;
				} else {
					GamePhase					= PhaseKind.Main;
				}
			}
			break;
		case QuestStartSbuPhase.end:
			break;
		default:
			break;
		}
	}
	#endregion
	#region カットイン時の処理
	private enum eCutinPhase {
		_none_		= 0,
		fade_in		= 1,
		cutin_stay	= 2,
		herald_stay	= 3,
		skil_stay	= 4,
		fade_out	= 5,
		end			= 6
	}
	/// <summary>
	/// Timing and brightness of the cut-in darkening: the map fades over background_delay seconds
	/// from full brightness down to 1 − background_black, and back up again afterwards.
	/// </summary>
	private eCutinPhase			cutin_pahse;
	private float				background_timer;
	private float				background_delay		= 0.5f;
	private float				background_black		= 0.5f;
	private float				background_now_color	= 1f;
	private Color				background_color		= new Color( 1f, 1f, 1f, 1f );
	private BaseCharaPrefab		skillCutinNow_Chara;
	private SkillCutinPrefab	skill_cutin_prefab;

	/// <summary>
	/// Write-only; every assignment resets background_timer, so each timed sub-phase starts from
	/// zero. Entering cutin_stay shows the skill cut-in for the current character and force-drops
	/// anything being held, so a drag cannot survive into the skill.
	/// </summary>
	private eCutinPhase CutinPhase {
		//	カットイン中
		set {
			cutin_pahse					= value;
			background_timer			= 0f;
			switch( value ) {
			case eCutinPhase.fade_in:
				break;
			//	カットイン発動
			case eCutinPhase.cutin_stay:
				skill_cutin_prefab	= SkillCutinPrefab.show( skillCutinObject, skillCutinNow_Chara.getBaseData().charaParameter.mstUnit );
				skill_cutin_prefab.cv_play_event	+= control_sound.CV_Play;
				GameObjectCommon.ObjectParent( this.gameObject, skill_cutin_prefab.gameObject );
				
				if( mainHold.controlHoldChara.HoldCharaCount >= 1 ) {
					controlHoldChara_onDrop( mainHold.controlHoldChara.NowHoldChara );
				}
				break;
			default:
				break;
			}
		}
	}
	
	//	画面の背景を黒にする
	private void BackgroundBlack() {
		GameObjectCommon.ChildSpriteColorUnifyChk( map_background, background_color );
	}
	
	//	スキル中
	private void GameCutin() {
		switch( cutin_pahse ) {
		//	初期化
		case eCutinPhase._none_:
			break;
		case eCutinPhase.fade_in:
			if( background_timer >= background_delay ) {
				CutinPhase		= eCutinPhase.cutin_stay;
			} else {
				background_timer += Time.deltaTime;
				// Clamping the timer to the delay makes the last fade frame hit the target
				// brightness exactly; the transition happens on the following frame.
				if( background_timer > background_delay ) {
					background_timer = background_delay;
				}
				//	黒にする
				if( background_black != 0 ) {
					// Example with 0.5 delay and 0.5 black: at t = 0.25 the brightness is 1 − 0.5
					// × 0.5 = 0.75, and at t = 0.5 it is 0.5.
					background_now_color	= 1f - background_timer / background_delay * background_black;
				}
				background_color		= new Color( background_now_color, background_now_color, background_now_color );
				GameObjectCommon.ChildSpriteColorUnifyChk( map_background, background_color );
			}
			break;
		case eCutinPhase.cutin_stay:
			if( skill_cutin_prefab == null ) {
				Logger.battle.log( "cutinPrefab == null");
				CutinPhase					= eCutinPhase.herald_stay;
			} else if( skill_cutin_prefab.isEnd ) {
				skill_cutin_prefab.destroy();
				skill_cutin_prefab				= null;
				CutinPhase						= eCutinPhase.herald_stay;
			}
			break;
		case eCutinPhase.herald_stay:
			if( skillCutinNow_Chara.onSkillHerald() ) {
				CutinPhase						= eCutinPhase.skil_stay;
			}
			break;
		case eCutinPhase.skil_stay:
			CutinPhase							= eCutinPhase.fade_out;
			break;
		case eCutinPhase.fade_out:
			if( background_timer >= background_delay ) {
				CutinPhase						= eCutinPhase.end;
			} else {
				background_timer				+= Time.deltaTime;
				if( background_timer > background_delay ) {
					background_timer			= background_delay;
				}
				//	元の明るさに戻す
				if( background_black != 0 ) {
					// The reverse ramp: 0.5 + t / 0.5 × 0.5 goes from 0.5 at t = 0 back to 1.0 at
					// t = 0.5.
					background_now_color		= background_black + background_timer / background_delay * background_black;
				}
				background_color				= new Color( background_now_color, background_now_color, background_now_color );
				GameObjectCommon.ChildSpriteColorUnifyChk( map_background, background_color );
			}
			break;
		//	終わってゲームメインへ
		case eCutinPhase.end:
			
			if( skillCutinNow_Chara != null ) {
				gameStatusPane.AcquireTelopManager.TelopAdd( skillCutinNow_Chara.SkillLogName );
				gameStatusPane.AcquireTelopManager.TelopAdd( skillCutinNow_Chara.SkillLogExplain );
			}
			skillCutinNow_Chara.SkillAttackStart();
			mainBattleChara.CutinEndFuntion();
			GamePhase							= PhaseKind.Main;
			break;
		default:
			break;
		}
	}
	#endregion
	
	private void GameDollSkill() {
	}
	
	private	void GameMenu() {
	}
	
	
	#region ゲーム内ポーズ
	private CommonDialog dlg;

	/// <summary>
	/// Opens the pause dialog once and waits for it to end. No resumes play and yes exits the
	/// battle. Any other result destroys the dialog while the phase stays Pause, so a new dialog
	/// opens on the next frame.
	/// </summary>
	private void GamePause() {
		
		if( dlg == null ) {
			dlg		= CommonDialog.show( pauseObject );
			dlg.title_label.text		= MstData.LibraryTextData["dt4001t"];
			dlg.text_label.text			= MstData.LibraryTextData["dt4001"];
		} else if( dlg.isEnd ) {
			switch( dlg.result ) {
			case CommonDialog.eResult.no:
				GamePhase					= PhaseKind.Main;
				mainBattleChara.PauseEndFuntion();
				break;
			case CommonDialog.eResult.yes:
				GamePhase					= PhaseKind.Exit;
				break;
			}
			dlg.destroy();
			dlg								= null;
			if( boss_anime != null ) {
				boss_anime.animator.speed	= 1f;
			}
		}
	}
	#endregion
	
	#region ゲームオーバー
	private enum ContinueSbuPhase {
		_none			= 0,
		gameover		= 1,
		comeback		= 2,
		comeback_wait	= 3,
		stone_none		= 4,
		really			= 5,
		gameclear		= 6,
		win_anime		= 7,
		tips			= 8,
		wait_responce	= 9,
		end				= 10
	}
	private CommonDialog		continue_log;
	private float				comeback_wait_timer;
	private int					comeback_stone;
	private ContinueSbuPhase	continue_sbu_phase;
	private float				wait_clear_timer;
	private float				wait_clear_delay	= 1.5f;

	/// <summary>
	/// Waits until every pending drop has been collected so that the soul count is final, then
	/// walks the continue dialogs: game over notice, continue offer, not-enough-stones notice with
	/// a shop option, and give-up confirmation. Each sub-phase opens its dialog when continue_log
	/// is null and reacts when it ends. _none and any unknown sub-phase exit the battle.
	/// </summary>
	private void GameOver() {
		//	ドロップアイテム取り切るのを待つ
		if( dropAnimeMain.DropItem.Count > 0 ) {
			//	ドロップアイテムのアニメーションを更新する
			dropAnimeMain.doUpdate();
			//　数値表示処理の更新
			NumShows();
			Logger.battle.log( "ソウルの数値:" +player_Parameter.getSoul );
			Logger.battle.log("実際に表示されている数値:" + treasureNum.val );
			return;
		}
		
		switch( continue_sbu_phase ) {
		case ContinueSbuPhase._none:
			GamePhase			= PhaseKind.Exit;
			break;
		case ContinueSbuPhase.gameover:
			if( continue_log == null ) {
				control_sound.SE_Sounds.SE_Play( RuntimeData.GetSE( "06" ) );
				continue_log	= CommonDialog.show( gameoverObject );
				continue_log.transform.parent	= transform;
			} else if( continue_log.isEnd ) {
				continue_sbu_phase	= ContinueSbuPhase.comeback;
				continue_log.destroy();
				continue_log	= null;
			}
			break;
		case ContinueSbuPhase.comeback:
			if( continue_log == null ) {
				continue_log				= CommonDialog.show( comebackObject );
				continue_log.title_label.text	= MstData.LibraryTextData["dt4101t"];
				comeback_stone				= 0;
				continue_log.text_label.text	= string.Format( MstData.LibraryTextData["dt4101"], UsrData.Status.Stone );
				continue_log.transform.parent	= transform;
			} else if( continue_log.isStay ) {
				if( comeback_stone != UsrData.Status.Stone ) {
					comeback_stone			= UsrData.Status.Stone;
					continue_log.text_label.text	= string.Format( MstData.LibraryTextData["dt4101"], UsrData.Status.Stone );
				}
			} else if( continue_log.isEnd ) {
				switch( continue_log.result ) {
				case CommonDialog.eResult.no:
					continue_sbu_phase		= ContinueSbuPhase.really;
					break;
				case CommonDialog.eResult.yes:
					continue_sbu_phase		= ContinueSbuPhase.wait_responce;
					
					// Asks the server to continue. Status 1 restarts the stage through
					// GameOverReset, whose Reset leaves the GameOver phase; any other status goes
					// to the not-enough-stones dialog. Until the callback arrives, wait_responce
					// does nothing.
					UsrData.gameContinue( UsrData.GameSettings.GameID, ( int status, object result, object usr_data ) => {
						if( status == 1 ) {
							//	GameOverからの復活
							GameOverReset();
						} else {
							continue_sbu_phase	= ContinueSbuPhase.stone_none;
						}
					} );
					break;
				}
				continue_log.destroy();
				continue_log	= null;
			}
			break;
		case ContinueSbuPhase.comeback_wait:
			if( comeback_wait_timer > 0.3f ) {
				continue_sbu_phase	= ContinueSbuPhase.comeback;
			} else {
				comeback_wait_timer += Time.deltaTime;
			}
			break;
		case ContinueSbuPhase.stone_none:
			if( continue_log == null ) {
				continue_log			= CommonDialog.show( stoneNoneObject );
				continue_log.title_label.text	= MstData.LibraryTextData["dt4101t"];
				
				continue_log.text_label.text	= MstData.LibraryTextData["dt4102"];
				continue_log.transform.parent	= transform;
			} else if( continue_log.isEnd ) {
				switch( continue_log.result ) {
				case CommonDialog.eResult.no:
					continue_sbu_phase	= ContinueSbuPhase.comeback;
					break;
				// Opens the shop menu and waits about 0.3 seconds before showing the continue
				// offer again with the current stone count.
				case CommonDialog.eResult.yes:
					//	ショップへ遷移
					root.showMenu( "ui_shop_purchase" );
					comeback_wait_timer	= 0f;
					continue_sbu_phase	= ContinueSbuPhase.comeback_wait;
					break;
				}
				
				continue_log.destroy();
				continue_log	= null;
			}
			break;
		case ContinueSbuPhase.wait_responce:
			break;
		case ContinueSbuPhase.really:
			if( continue_log == null ) {
				// The give-up dialog lists the drops collected so far, built from
				// getTreasureChest.
				continue_log			= GiveUpDialog.show( giveupObject, UsrData.GameSettings.onTheWayGetDrop( getTreasureChest ) );
			} else if( continue_log.isEnd ) {
				switch( continue_log.result ) {
				case CommonDialog.eResult.no:
					continue_sbu_phase	= ContinueSbuPhase.comeback;
					break;
				case CommonDialog.eResult.yes:
					GamePhase			= PhaseKind.Exit;
					break;
				}
				continue_log.destroy();
				continue_log	= null;
			}
			break;
		default:
			GamePhase			= PhaseKind.Exit;
			break;
		}
	}
	/// <summary>
	/// ゲーム画面を初期化する.
	/// </summary>
	private void ScreenRefresh() {
		//	バトルキャラクターを削除
		mainBattleChara.GameRefresh();
		//	バトルウィンドウを削除
		battleWindowManager.GameRefresh();
		//	持ち歩き中のキャラを戻す
		mainMap.GameRefresh();
		//	カード画面をリセット
		mainCardScreen.CardReset();
		//	手持ちキャラクターの削除
		mainHold.GameRefresh();
		
		//	当たり判定をオフにしておく
		ButtonCollision( false );
		//	ゲーム内時間速度を1にしておく
		gameSpeedManager.SpeedReset();
	}
	
	/// <summary>
	/// Restores a playable stage after a successful continue without rerunning GameInit. Waves,
	/// units, crystal HP, cards and the wave display are reset, any held unit is dropped, and Reset
	/// starts the start animation. The initial enemies are placed again.
	/// </summary>
	private void GameOverReset() {
		//	敵が出現する前、ウェーブマックス
		nextEnemyShow.condHide();
		//	ゲーム内時間速度を1にしておく
		gameSpeedManager.SpeedReset();

		//	次の敵表示画面を初期化
		nextEnemyShow.GameOverReset();
		
		
		//	現在何体敵が出現したかを初期化
		enemyWaveManager.GameOverReset();
		
		//	掴んでるカード情報初期化
		HoldCardRelease();
		
		//	掴んでるタワー情報初期化
		HoldTowerRelease();
		
		//	バトルキャラクターを初期化
		mainBattleChara.GameOverReset();
		
		//	ソウルクリスタルのHPを初期化
		soulCrystal.GameOverReset();
		
		//	カード画面を初期化
		mainCardScreen.GameOverReset();
		
		//	次の出現する敵表示用の数値を初期化しておく
		nextWaveEnemyObject.Init( enemyWaveManager.getWaveMax() );
		
		
		//	離す操作がなかった場合もあるので、ここでも一応キャラを離しておく
		TouchCharaDrop();
		
		
		//	ゲーム開始時に戻す
		Reset();
		
		boss_anime							= null;
		quest_start							= null;
		InitialEnemyPut();
		enemyCreatePhase		= EnemyCreatePhase.Init;
	}
	#endregion
	#region ゲームクリア時の設定
	/// <summary>
	/// Keeps the towers updating so their win animation plays. The clear SE, win pose and crystal
	/// finish play once, then after wait_clear_delay seconds the tutorials advance their script
	/// while normal play sends results; end then waits for the scene change.
	/// </summary>
	private void GameClear() {
		mainBattleChara.doUpdateToewr();
		switch( continue_sbu_phase ) {
		case ContinueSbuPhase._none:
			GamePhase			= PhaseKind.Exit;
			break;
		case ContinueSbuPhase.gameclear:
			control_sound.SE_Sounds.SE_Play( RuntimeData.GetSE( "05" ) );
			mainBattleChara.controlTowerChara.setCharasCond( BaseCharaPrefab.ECond.win_anime );
			//	クリスタルの終了演出
			soulCrystal.GameFinish();
			continue_sbu_phase	= ContinueSbuPhase.win_anime;
			break;
		case ContinueSbuPhase.win_anime:
			if( wait_clear_timer >= wait_clear_delay ) {
				continue_sbu_phase	= ContinueSbuPhase.tips;
				wait_clear_timer	= 0f;
			} else {
				wait_clear_timer	+= Time.deltaTime;
			}
			break;
		case ContinueSbuPhase.tips:
			if( isTutorial_2 ) {
				tutorial_scene_2.StepAdd();
				continue_sbu_phase	= ContinueSbuPhase.end;
			} else if( isTutorial_5 ) {
				tutorial_scene_5.StepAdd();
				continue_sbu_phase	= ContinueSbuPhase.end;
			} else
			{
				continue_sbu_phase	= ContinueSbuPhase.end;
				GameClearAcquire();
			}
			break;
		//	報酬獲得画面表示はここで待機する
		case ContinueSbuPhase.end:
			break;
		default:
			GamePhase			= PhaseKind.Exit;
			break;
		}
	}
	
	//	クリア時の報酬取得演出画面表示とかの操作
	public void GameClearAcquire() {
		//	獲得できる経験値
		List< UsrGameResultUnit > result_unit = new List< UsrGameResultUnit >();
		for( int i = 0; i < experience.ArrayCharaExp.Length; i++ ) {
			if( experience.ArrayCharaExp[i] > 0 ) {
				result_unit.Add( new UsrGameResultUnit( UsrData.currentDeck.Units[i].UnitID, experience.ArrayCharaExp[i] ) );
			}
		}
		
		//	敵から受けたダメージ
		int enemy_dmg			= mainBattleChara.EnemyTotalUnderDamage;
		//	コスト使用量
		int cost_used			= mainCardScreen.contorlCost.TotalSpendCost;
		
		UsrData.gameResultSend( map_info.MapExp, getTreasureChest.ToArray(), achievementFlag, enemy_dmg, cost_used, false, 0L );
		
		SceneDestroyPass();
		fadeToEnd( "ui_gameClear_result", root.sceneBattleReturn );
	}
	#endregion
	
	#region タッチ制御管理
	/// <summary>
	/// Does nothing on the frame the finger is released; on every other frame it checks the
	/// fast-forward long press.
	/// </summary>
	private void MainTouchChk() {
		Calrivio.peripheral.Touch touch = Calrivio.peripheral.Touch.Instance;
		if( touch.isReleased( 0 ) ) {
			return;
		}
		
		FastForawadingLongPushChk();
		
		if( touch.isPressed( 0 ) ) {
			return;
		}
	}
	/// <summary>
	/// Armed by fastForwarding_onDebugButton. Once the press has lasted past chkTime in real time,
	/// it disarms itself and requests a pause; the pause is still ignored if a cut-in is running.
	/// </summary>
	private void FastForawadingLongPushChk(){
		if( !fastForawadingTouth ) {
			return;
		}
		if( !fastForawadingMesureTime.ForwardRealtimeChk() ) {
			return;
		}
		fastForawadingTouth		= false;
		GamePhase				= PhaseKind.Pause;
	}
	#endregion
	
	
	#region カード制御
	#region カード選択処理
	/// <summary>
	/// もってるカードをマップにおく.
	/// </summary>
	
	private bool HoldCardRelease() {
		if( !TouchCharaChk() ) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// 持ち上げカードのキャラクターをマップに配置する.
	/// </summary>
	private void HoldCardCreate() {
		MapRect mapRect;
		CharaParameter holdParameter	= mainHold.HoldCharaData();
		if( holdCharaData == null ) {
			return;
		}
		if( holdParameter == null ) {
			return;
		}
		if( !mainMap.contorlMap.BoundChk( holdCharaData, out mapRect ) ) {
			return;
		}
		//	チュートリアル中は指定位置のみ配置できる
		if( isTutorial_2 ) {
			switch( tutorial_scene_2.Phase ) {
			case newtutorial_2_1.TutorialPhase.step21:
			case newtutorial_2_1.TutorialPhase.step27:
				if( mapRect.rect.center == tutorialCharaPut ) {
					tutorial_scene_2.StepAdd();
				} else {
					return;
				}
				break;
			default:
				mapRect.WidePut		= false;
				break;
			}
		} else if( isTutorial_5 ) {
			switch( tutorial_scene_5.Phase ) {
			case newtutorial_5_1.TutorialPhase.step5:
			case newtutorial_5_1.TutorialPhase.step6:
			case newtutorial_5_1.TutorialPhase.step13:
			case newtutorial_5_1.TutorialPhase.step20:
			case newtutorial_5_1.TutorialPhase.step41:
				if( mapRect.rect.center == tutorialCharaPut ) {
					tutorial_scene_5.StepAdd();
				} else {
					return;
				}
				break;
			default:
				mapRect.WidePut		= false;
				break;
			}
		}
		if( mapRect.isSoulCrystal ) {
			return;
		}
		//	配置先にキャラがいれば融合する
		BaseCharaPrefab putChara		= mainBattleChara.TowerMapRectCheck( mapRect );
		BattleStatusEffect fusionEffect	= null;
		if( putChara != null ) {
			MstDollTypeData dollType	= MstData.LibraryDollTypeData.Get( holdParameter.dollAttackType );
			if( dollType.isFusion ) {
				fusionEffect			= BattleStatusEffect.GetFusionData( dollType.FusionRaito, holdParameter );
				putChara.FusionDelete();
			}
		}
		// Marks the cell as taken before the tower is added, so a second release in the same frame
		// cannot use it.
		mapRect.CharaPut				= false;
		commando_log_manager.UnitPutLogAppend( holdParameter.player_number, mapRect, holdParameter );
		PlayerCostCalculation( -mainHold.HoldCharaCost() );
		mainBattleChara.controlTowerChara.Add( mapRect, mainHold.HoldCharaData(), mainCardScreen.DollUsedActive, true, fusionEffect );
		SkillMarkUpdate();
	}
	
	/// <summary>
	/// 持ち上げアイテムをマップで使用する.
	/// </summary>
	private void HoldItemCreate() {
		if( holdCharaData == null ) {
			return;
		}
		MapRect mapRect;
		if( !mainMap.contorlMap.BoundChk( holdCharaData, out mapRect ) ) {
			return;
		}
		if( isTutorial_5 ) {
			switch( tutorial_scene_5.Phase ) {
			case newtutorial_5_1.TutorialPhase.step45:
				if( mapRect.rect.center == tutorialCharaPut ) {
					tutorial_scene_5.StepAdd();
				} else {
					return;
				}
				break;
			default:
				mapRect.WidePut		= false;
				break;
			}
		}
		if( itemManager.HaveItemObj.ItemData == null ) {
			return;
		}
		commando_log_manager.ItemUseLogAppend( multi_player_number, mapRect, UsrData.Status.PlayerID, itemManager.HaveItemObj.ItemData.Kind );
		switch( itemManager.HaveItemObj.ItemData.Target ) {
		case ItemTarget.floor:
			ItemTargetFloorFunction( mapRect, itemManager.HaveItemObj.ItemData );
			break;
		case ItemTarget.friends_doll:
			break;
		case ItemTarget.soul_crystal:
			ItemTargetSoulCrystalFunction( mapRect, itemManager.HaveItemObj.ItemData );
			break;
		case ItemTarget.without:
			break;
		}
		bool onSoulCrystal	= false;
		if( mapRect != null && mapRect.isSoulCrystal ) {
			onSoulCrystal	= true;
		}
		gameStatusPane.CharaBalloonManager.AddItemCutin( mapRect.WorldPos, itemManager.HaveItemObj.ItemData.Kind, onSoulCrystal );
		itemManager.UsedItemEnd();
	}
	
	//	床に設置するアイテム
	private void ItemTargetFloorFunction( MapRect mapRect, MstItemData item_data ) {
		mainBattleChara.InstallationItemAdd( 0L, mapRect, item_data );
	}
	
	//	ソウルクリスタル・キャラに使用するアイテム
	private void ItemTargetSoulCrystalFunction( MapRect mapRect, MstItemData item_data ) {
		switch( item_data.Kind ) {
		case ItemKind.holy_water:
			if( mapRect.isSoulCrystal ) {
				soulCrystal.HpRecovery( MstData.LibrarySkill[item_data.SkillId].Recovery );
			} else {
				BaseCharaPrefab target	= mainBattleChara.TowerMapRectCheck( mapRect );
				if( target != null ) {
					target.FullRecoverHp();
				}
			}
			break;
		}
	}
	
	//	持ち上げているタワーキャラがいるか
	private bool HoldTowerRelease() {
		if( TouchChara == null ) {
			return false;
		}
		if( !TouchChara.isHoldFlag() ) {
			return false;
		}
		if( TouchChara.getCharaParameter().Hp <= 0 ) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// 持ち上げたタワーキャラを別の場所に配置換えする.
	/// </summary>
	private void HoldTowerInSoulCrystal() {
		MapRect mapRect;
		CharaParameter holdParameter	= mainHold.HoldCharaData();
		if( holdCharaData == null ) {
			return;
		}
		if( holdParameter == null ) {
			return;
		}
		if( !mainMap.contorlMap.BoundChk( holdCharaData, out mapRect ) ) {
			return;
		}
		if( isTutorial_5 ) {
			switch( tutorial_scene_5.Phase ) {
			case newtutorial_5_1.TutorialPhase.step35:
			case newtutorial_5_1.TutorialPhase.step56:
				Debug.Log( mapRect.rect.center );
				Debug.Log( tutorialCharaPut );
				if( mapRect.rect.center == tutorialCharaPut ) {
					tutorial_scene_5.StepAdd();
				} else {
					return;
				}
				break;
			default:
				return;
			}
		}
		if( mapRect.isSoulCrystal ) {
			return;
		}
		BaseCharaPrefab putChara		= mainBattleChara.TowerMapRectCheck( mapRect );
		BattleStatusEffect fusionEffect	= null;
		if( putChara != null ) {
			MstDollTypeData dollType	= MstData.LibraryDollTypeData.Get( holdParameter.dollAttackType );
			if( dollType.isFusion ) {
				fusionEffect			= BattleStatusEffect.GetFusionData( dollType.FusionRaito, holdParameter );
				putChara.FusionDelete();
			}
		}
		commando_log_manager.UnitReassignmentLogApped( multi_player_number, holdCharaData.holdCharaPrefab.OccupyMap, holdCharaData.holdCharaPrefab.getCharaParameter() );
		Hand_UnitPosChange( holdCharaData.holdCharaPrefab, mapRect );
		SkillMarkUpdate();
	}
	
	/// <summary>
	/// 持ち上げたタワーキャラを撤退させる.
	/// </summary>
	private void HoldTowerDelete() {
		if( isTutorial_5 ) {
			switch( tutorial_scene_5.Phase ) {
			case newtutorial_5_1.TutorialPhase.step35:
			case newtutorial_5_1.TutorialPhase.step36:
				tutorial_scene_5.StepAdd();
				break;
			default:
				return;
			}
		}
		Logger.battle.log( "メソッドに入れてる" );
		if( TouchChara == null ) {
			return;
		}
		Logger.battle.log( "キャラがnullじゃない" );
		Logger.battle.log( "charaDelete" );
		SelfDeleteTower( TouchChara );
	}
	
	//	タワーキャラを撤退させてコストを戻す
	private void SelfDeleteTower( BaseCharaPrefab bcp ) {
		commando_log_manager.UnitRemvoeLogAppend( multi_player_number, bcp.getCharaParameter() );
		PlayerCostCalculation( PlayerConst.CostAdd( bcp.CharaPara.cost ) );
		bcp.Cond							= BaseCharaPrefab.ECond.erase;
	}
	
	//	タワーキャラを吹き飛ばして消す
	private void SpecialDeleteTower( BaseCharaPrefab bcp ) {
		bcp.Cond							= BaseCharaPrefab.ECond.blow_off;
	}
	
	/// <summary>
	/// First layer's x offset measured in grid cells. Example: x 320 with grid size 32 gives 10.
	/// The width is read only for the log.
	/// </summary>
	public float cameraLocationX() {
		float locationX		= map_data.Layers[0].Location.x / map_data.Attribute.GridSize;
		Logger.battle.log( "x" + locationX );
		float width			= (float)map_data.Attribute.Width;
		Logger.battle.log( "ロケーション" + width );
		return locationX;
	}
	
	/// <summary>
	/// Map height minus 6, minus the first layer's y offset in cells. Example: height 20, y 64 and
	/// grid 32 give 14 − 2 = 12.
	/// </summary>
	public float cameraLocationY() {
		float locationY		= map_data.Layers[0].Location.y / map_data.Attribute.GridSize;
		float height		= (float)( map_data.Attribute.Height - 6 );
		return height - locationY;
	}
	#endregion
	
	#region 手持ちカードが何かを配置したときの処理
	private bool isTutorial_2 = false;
	private Tutorial2Phase	tutorialStep2;
	/// <summary>
	/// Cell centre that the current tutorial step requires; placement, item and move handlers
	/// compare mapRect.rect.center against it.
	/// </summary>
	private Vector2			tutorialCharaPut;				//	キャラを置くときの正解位置
	/// <summary>
	/// Shared step timer for both tutorials. Each ChangeStep that enters a timed step resets it to
	/// 0, and the matching Function step adds scaled deltaTime until its threshold.
	/// </summary>
	private float			tutorial_wait;
	/// <summary>
	/// Static and not assigned by this class; Tutorial2_FunctionStep1 waits until it is set before
	/// advancing.
	/// </summary>
	public static newtutorial_2_1	tutorial_scene_2;
	/// <summary>
	/// Step 1 prepares the scene: buttons and cards are disabled, cost is set to 100, the guide
	/// sprite is taken from the leader's sprite set, and the tutorial menu is opened with this
	/// object registered. Every later step calls the matching StepNInit on the tutorial scene. The
	/// numeric step is saved as TutorialSubStep.
	/// </summary>
	private Tutorial2Phase	TutorialStep2
	{
		set
		{
			tutorialStep2	= value;
			switch( tutorialStep2 ) {
			case Tutorial2Phase.step1:
				//	ボタンを押すのを禁止しておく
				game_buttons.ButtonCollision( false );
				//	100コスト
				player_Parameter.cost								= 100;
				mainCardScreen.contorlCost.SetCost( 100 );
				mainCardScreen.contorlCost.doUpdate_show();
				//	説明キャラのデフォルトスプライト変更
				dami_chara_sprite.sprite							= RuntimeData.GetUnitSprite( supportMstId ).Sprites[3];
				dami_chara_sprite.ResSprite							= RuntimeData.GetUnitSprite( supportMstId );
				dami_chara_sprite.AnimId							= ResUnitSprite.EAnim.STAND_R_ANIM;
				//	カードを押せなくさせる
				mainCardScreen.contorlCard.SetCardHit( false );
				
				newtutorial_2_1.MainUpdate							= this;
				//	チュートリアル挙動開始
				root.showMenu( "newtutorial_2_1" );
				
				break;
			case Tutorial2Phase.step2:
				tutorial_scene_2.Step2Init();
				break;
			case Tutorial2Phase.step3:
				tutorial_scene_2.Step3Init();
				break;
			case Tutorial2Phase.step4:
				tutorial_scene_2.Step4Init();
				break;
			case Tutorial2Phase.step5:
				tutorial_scene_2.Step5Init();
				break;
			case Tutorial2Phase.step6:
				tutorial_scene_2.Step6Init();
				break;
			case Tutorial2Phase.step7:
				tutorial_scene_2.Step7Init();
				break;
			case Tutorial2Phase.step8:
				tutorial_scene_2.Step8Init();
				break;
			case Tutorial2Phase.step9:
				tutorial_scene_2.Step9Init();
				break;
			case Tutorial2Phase.step10:
				tutorial_scene_2.Step10Init();
				break;
			case Tutorial2Phase.step11:
				tutorial_scene_2.Step11Init();
				break;
			case Tutorial2Phase.step12:
				tutorial_scene_2.Step12Init();
				break;
			case Tutorial2Phase.step13:
				tutorial_scene_2.Step13Init();
				break;
			case Tutorial2Phase.step14:
				tutorial_scene_2.Step14Init();
				break;
			case Tutorial2Phase.step15:
				tutorial_scene_2.Step15Init();
				break;
			case Tutorial2Phase.step16:
				tutorial_scene_2.Step16Init();
				break;
			case Tutorial2Phase.step17:
				tutorial_scene_2.Step17Init();
				break;
			case Tutorial2Phase.step18:
				tutorial_scene_2.Step18Init();
				break;
			case Tutorial2Phase.step19:
				tutorial_scene_2.Step19Init();
				break;
			case Tutorial2Phase.step20:
				tutorial_scene_2.Step20Init();
				break;
			case Tutorial2Phase.step21:
				tutorial_scene_2.Step21Init();
				break;
			case Tutorial2Phase.step22:
				tutorial_scene_2.Step22Init();
				break;
			case Tutorial2Phase.step23:
				tutorial_scene_2.Step23Init();
				break;
			case Tutorial2Phase.step24:
				tutorial_scene_2.Step24Init();
				break;
			case Tutorial2Phase.step25:
				tutorial_scene_2.Step25Init();
				break;
			case Tutorial2Phase.step26:
				tutorial_scene_2.Step26Init();
				break;
			case Tutorial2Phase.step27:
				tutorial_scene_2.Step27Init();
				break;
			case Tutorial2Phase.step28:
				tutorial_scene_2.Step28Init();
				break;
			case Tutorial2Phase.step29:
				tutorial_scene_2.Step29Init();
				break;
			case Tutorial2Phase.step30:
				tutorial_scene_2.Step30Init();
				break;
			case Tutorial2Phase.step31:
				tutorial_scene_2.Step31Init();
				break;
			case Tutorial2Phase.step32:
				tutorial_scene_2.Step32Init();
				break;
			case Tutorial2Phase.step33:
				tutorial_scene_2.Step33Init();
				break;
			case Tutorial2Phase.step34:
				tutorial_scene_2.Step34Init();
				break;
			case Tutorial2Phase.step35:
				tutorial_scene_2.Step35Init();
				break;
			case Tutorial2Phase.step36:
				tutorial_scene_2.Step36Init();
				break;
			case Tutorial2Phase.step37:
				tutorial_scene_2.Step37Init();
				break;
			case Tutorial2Phase.step38:
				tutorial_scene_2.Step38Init();
				break;
			}
			UsrData.LocalSettings.TutorialSubStep				= (int)value;
		}
	}
	
	#region チュートリアル用キャラクタースキル
	#endregion
	
	/// <summary>
	/// The tutorial scene is updated every frame except in _none and step 1, before it exists; then
	/// the step's per-frame function runs.
	/// </summary>
	private void TutorialUpdate_2() {
		switch( tutorialStep2 ) {
		case Tutorial2Phase._none:
		case Tutorial2Phase.step1:
			break;
		default:
			if( tutorial_scene_2 != null ) {
				tutorial_scene_2.doUpdate();
			}
			break;
		}
		
		switch( tutorialStep2 ) {
		case Tutorial2Phase._none:
			break;
		case Tutorial2Phase.step1:
			Tutorial2_FunctionStep1();
			break;
		case Tutorial2Phase.step2:
			Tutorial2_FunctionStep2();
			break;
		case Tutorial2Phase.step3:
			Tutorial2_FunctionStep3();
			break;
		case Tutorial2Phase.step4:
			Tutorial2_FunctionStep4();
			break;
		case Tutorial2Phase.step5:
			Tutorial2_FunctionStep5();
			break;
		case Tutorial2Phase.step6:
			Tutorial2_FunctionStep6();
			break;
		case Tutorial2Phase.step7:
			Tutorial2_FunctionStep7();
			break;
		case Tutorial2Phase.step8:
			Tutorial2_FunctionStep8();
			break;
		case Tutorial2Phase.step9:
			Tutorial2_FunctionStep9();
			break;
		case Tutorial2Phase.step10:
			Tutorial2_FunctionStep10();
			break;
		case Tutorial2Phase.step11:
			Tutorial2_FunctionStep11();
			break;
		case Tutorial2Phase.step12:
			Tutorial2_FunctionStep12();
			break;
		case Tutorial2Phase.step13:
			Tutorial2_FunctionStep13();
			break;
		case Tutorial2Phase.step14:
			Tutorial2_FunctionStep14();
			break;
		case Tutorial2Phase.step15:
			Tutorial2_FunctionStep15();
			break;
		case Tutorial2Phase.step16:
			Tutorial2_FunctionStep16();
			break;
		case Tutorial2Phase.step17:
			Tutorial2_FunctionStep17();
			break;
		case Tutorial2Phase.step18:
			Tutorial2_FunctionStep18();
			break;
		case Tutorial2Phase.step19:
			Tutorial2_FunctionStep19();
			break;
		case Tutorial2Phase.step20:
			Tutorial2_FunctionStep20();
			break;
		case Tutorial2Phase.step21:
			Tutorial2_FunctionStep21();
			break;
		case Tutorial2Phase.step22:
			Tutorial2_FunctionStep22();
			break;
		case Tutorial2Phase.step23:
			Tutorial2_FunctionStep23();
			break;
		case Tutorial2Phase.step24:
			Tutorial2_FunctionStep24();
			break;
		case Tutorial2Phase.step25:
			Tutorial2_FunctionStep25();
			break;
		case Tutorial2Phase.step26:
			Tutorial2_FunctionStep26();
			break;
		case Tutorial2Phase.step27:
			Tutorial2_FunctionStep27();
			break;
		case Tutorial2Phase.step28:
			Tutorial2_FunctionStep28();
			break;
		case Tutorial2Phase.step29:
			Tutorial2_FunctionStep29();
			break;
		case Tutorial2Phase.step30:
			Tutorial2_FunctionStep30();
			break;
		case Tutorial2Phase.step31:
			Tutorial2_FunctionStep31();
			break;
		case Tutorial2Phase.step32:
			Tutorial2_FunctionStep32();
			break;
		case Tutorial2Phase.step33:
			Tutorial2_FunctionStep33();
			break;
		case Tutorial2Phase.step34:
			Tutorial2_FunctionStep34();
			break;
		case Tutorial2Phase.step35:
			Tutorial2_FunctionStep35();
			break;
		case Tutorial2Phase.step36:
			Tutorial2_FunctionStep36();
			break;
		case Tutorial2Phase.step37:
			Tutorial2_FunctionStep37();
			break;
		case Tutorial2Phase.step38:
			Tutorial2_FunctionStep38();
			break;
		}
	}
	//	チュートリアルフェイズ　01
	private void Tutorial2_FunctionStep1() {
		if( tutorial_scene_2 != null ) {
			tutorial_scene_2.StepAdd();
		}
	}
	
	//	チュートリアルフェイズ　02
	private void Tutorial2_FunctionStep2() {
		// Timed steps advance after fixed seconds of scaled time: 1.5 here, then 1, 5, 1, 13 and 3
		// for steps 5, 8, 16, 24 and 38. At 60 frames per second, 1.5 seconds is about 90 frames.
		if( tutorial_wait >= 1.5f ) {
			tutorial_scene_2.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	//	チュートリアルフェイズ　03
	private void Tutorial2_FunctionStep3() {
	}
	//	チュートリアルフェイズ　04
	private void Tutorial2_FunctionStep4() {
	}
	//	チュートリアルフェイズ　05
	private void Tutorial2_FunctionStep5() {
		if( tutorial_wait >= 1f ) {
			tutorial_scene_2.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	//	チュートリアルフェイズ　06
	private void Tutorial2_FunctionStep6() {
	}
	//	チュートリアルフェイズ　07
	private void Tutorial2_FunctionStep7() {
	}
	//	チュートリアルフェイズ　08
	private void Tutorial2_FunctionStep8() {
		if( tutorial_wait >= 5f ) {
			tutorial_scene_2.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	//	チュートリアルフェイズ　09
	private void Tutorial2_FunctionStep9() {
	}
	//	チュートリアルフェイズ　10
	private void Tutorial2_FunctionStep10() {
	}
	//	チュートリアルフェイズ　11
	private void Tutorial2_FunctionStep11() {
	}
	//	チュートリアルフェイズ　12
	private void Tutorial2_FunctionStep12() {
	}
	//	チュートリアルフェイズ　13
	private void Tutorial2_FunctionStep13() {
	}
	//	チュートリアルフェイズ　14
	private void Tutorial2_FunctionStep14() {
	}
	//	チュートリアルフェイズ　15
	private void Tutorial2_FunctionStep15() {
	}
	//	チュートリアルフェイズ　16
	private void Tutorial2_FunctionStep16() {
		if( tutorial_wait >= 1f ) {
			tutorial_scene_2.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	//	チュートリアルフェイズ　17
	private void Tutorial2_FunctionStep17() {
	}
	//	チュートリアルフェイズ　18
	private void Tutorial2_FunctionStep18() {
	}
	//	チュートリアルフェイズ　19
	private void Tutorial2_FunctionStep19() {
	}
	//	チュートリアルフェイズ　20
	private void Tutorial2_FunctionStep20() {
	}
	//	チュートリアルフェイズ　21
	private void Tutorial2_FunctionStep21() {
	}
	//	チュートリアルフェイズ　22
	private void Tutorial2_FunctionStep22() {
	}
	//	チュートリアルフェイズ　23
	private void Tutorial2_FunctionStep23() {
	}
	//	チュートリアルフェイズ　24
	private void Tutorial2_FunctionStep24() {
		if( tutorial_wait >= 13f ) {
			tutorial_scene_2.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	//	チュートリアルフェイズ　25
	private void Tutorial2_FunctionStep25() {
	}
	//	チュートリアルフェイズ　26
	private void Tutorial2_FunctionStep26() {
	}
	//	チュートリアルフェイズ　27
	private void Tutorial2_FunctionStep27() {
	}
	//	チュートリアルフェイズ　28
	private void Tutorial2_FunctionStep28() {
	}
	//	チュートリアルフェイズ　29
	private void Tutorial2_FunctionStep29() {
	}
	//	チュートリアルフェイズ　30
	private void Tutorial2_FunctionStep30() {
	}
	//	チュートリアルフェイズ　31
	private void Tutorial2_FunctionStep31() {
	}
	//	チュートリアルフェイズ　32
	private void Tutorial2_FunctionStep32() {
	}
	//	チュートリアルフェイズ　33
	private void Tutorial2_FunctionStep33() {
	}
	//	チュートリアルフェイズ　34
	private void Tutorial2_FunctionStep34() {
	}
	//	チュートリアルフェイズ　35
	private void Tutorial2_FunctionStep35() {
	}
	//	チュートリアルフェイズ　36
	private void Tutorial2_FunctionStep36() {
	}
	//	チュートリアルフェイズ　37
	private void Tutorial2_FunctionStep37() {
	}
	//	チュートリアルフェイズ　38
	private void Tutorial2_FunctionStep38() {
		// Ends tutorial 2: the flag is cleared so onUpdate stops calling the tutorial, the scene
		// is destroyed, the progress is reported to the server and saved locally, and the game
		// fades home.
		if( tutorial_wait >= 3f ) {
			isTutorial_2				= false;
			tutorial_scene_2.SelfDestroy();
			UsrData.tutolialStep( 3, 8 );
			UsrData.LocalSettings.TutorialStep2	= 1;
			fadeToEnd( "ui_home" );
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	
	/// <summary>
	/// Entry point for the tutorial scene, which passes its own phase here; each phase runs the
	/// matching ChangeStep. Phases without a case are ignored.
	/// </summary>
	public void Tutorial2_FunctionChangeStep( newtutorial_2_1.TutorialPhase step )
	{
		switch( step ) {
		case newtutorial_2_1.TutorialPhase.step1:
			Tutorial2_ChangeStep1();
			break;
		case newtutorial_2_1.TutorialPhase.step2:
			Tutorial2_ChangeStep2();
			break;
		case newtutorial_2_1.TutorialPhase.step3:
			Tutorial2_ChangeStep3();
			break;
		case newtutorial_2_1.TutorialPhase.step4:
			Tutorial2_ChangeStep4();
			break;
		case newtutorial_2_1.TutorialPhase.step5:
			Tutorial2_ChangeStep5();
			break;
		case newtutorial_2_1.TutorialPhase.step6:
			Tutorial2_ChangeStep6();
			break;
		case newtutorial_2_1.TutorialPhase.step7:
			Tutorial2_ChangeStep7();
			break;
		case newtutorial_2_1.TutorialPhase.step8:
			Tutorial2_ChangeStep8();
			break;
		case newtutorial_2_1.TutorialPhase.step9:
			Tutorial2_ChangeStep9();
			break;
		case newtutorial_2_1.TutorialPhase.step10:
			Tutorial2_ChangeStep10();
			break;
		case newtutorial_2_1.TutorialPhase.step11:
			Tutorial2_ChangeStep11();
			break;
		case newtutorial_2_1.TutorialPhase.step12:
			Tutorial2_ChangeStep12();
			break;
		case newtutorial_2_1.TutorialPhase.step13:
			Tutorial2_ChangeStep13();
			break;
		case newtutorial_2_1.TutorialPhase.step14:
			Tutorial2_ChangeStep14();
			break;
		case newtutorial_2_1.TutorialPhase.step15:
			Tutorial2_ChangeStep15();
			break;
		case newtutorial_2_1.TutorialPhase.step16:
			Tutorial2_ChangeStep16();
			break;
		case newtutorial_2_1.TutorialPhase.step17:
			Tutorial2_ChangeStep17();
			break;
		case newtutorial_2_1.TutorialPhase.step18:
			Tutorial2_ChangeStep18();
			break;
		case newtutorial_2_1.TutorialPhase.step19:
			Tutorial2_ChangeStep19();
			break;
		case newtutorial_2_1.TutorialPhase.step20:
			Tutorial2_ChangeStep20();
			break;
		case newtutorial_2_1.TutorialPhase.step21:
			Tutorial2_ChangeStep21();
			break;
		case newtutorial_2_1.TutorialPhase.step22:
			Tutorial2_ChangeStep22();
			break;
		case newtutorial_2_1.TutorialPhase.step23:
			Tutorial2_ChangeStep23();
			break;
		case newtutorial_2_1.TutorialPhase.step24:
			Tutorial2_ChangeStep24();
			break;
		case newtutorial_2_1.TutorialPhase.step25:
			Tutorial2_ChangeStep25();
			break;
		case newtutorial_2_1.TutorialPhase.step26:
			Tutorial2_ChangeStep26();
			break;
		case newtutorial_2_1.TutorialPhase.step27:
			Tutorial2_ChangeStep27();
			break;
		case newtutorial_2_1.TutorialPhase.step28:
			Tutorial2_ChangeStep28();
			break;
		case newtutorial_2_1.TutorialPhase.step29:
			Tutorial2_ChangeStep29();
			break;
		case newtutorial_2_1.TutorialPhase.step30:
			Tutorial2_ChangeStep30();
			break;
		case newtutorial_2_1.TutorialPhase.step31:
			Tutorial2_ChangeStep31();
			break;
		case newtutorial_2_1.TutorialPhase.step32:
			Tutorial2_ChangeStep32();
			break;
		case newtutorial_2_1.TutorialPhase.step33:
			Tutorial2_ChangeStep33();
			break;
		case newtutorial_2_1.TutorialPhase.step34:
			Tutorial2_ChangeStep34();
			break;
		case newtutorial_2_1.TutorialPhase.step35:
			Tutorial2_ChangeStep35();
			break;
		case newtutorial_2_1.TutorialPhase.step36:
			Tutorial2_ChangeStep36();
			break;
		case newtutorial_2_1.TutorialPhase.step37:
			Tutorial2_ChangeStep37();
			break;
		case newtutorial_2_1.TutorialPhase.step38:
			Tutorial2_ChangeStep38();
			break;
		default:break;
		}
	}
	
	#region チュートリアルフェイズ変更
	//	チュートリアルフェイズ　01
	public void Tutorial2_ChangeStep1() {
	}
	//	チュートリアルフェイズ　02
	public void Tutorial2_ChangeStep2() {
		//	ゲーム画面を有効にしておく
		TutorialStep2					= Tutorial2Phase.step2;
		tutorial_wait					= 0f;
		
		isCreateEnemyFunc				= false;
		isStatusPaneShow				= false;
		isPlayTimeFunc					= false;
		isCharaMoved					= false;
		isCostUp						= false;
		mainCardScreen.contorlCard.SetCardHit( false );
		mainCardScreen.doUpdate();
		mainBattleChara.SetCreateCanSkillUsed( false );
	}
	//	チュートリアルフェイズ　03
	public void Tutorial2_ChangeStep3() {
		TutorialStep2					= Tutorial2Phase.step3;
	}
	//	チュートリアルフェイズ　04
	public void Tutorial2_ChangeStep4() {
		TutorialStep2					= Tutorial2Phase.step4;
	}
	//	チュートリアルフェイズ　05
	public void Tutorial2_ChangeStep5() {
		TutorialStep2					= Tutorial2Phase.step5;
		tutorial_wait					= 0f;
	}
	//	チュートリアルフェイズ　06
	public void Tutorial2_ChangeStep6() {
		TutorialStep2					= Tutorial2Phase.step6;
	}
	//	チュートリアルフェイズ　07
	public void Tutorial2_ChangeStep7() {
		TutorialStep2					= Tutorial2Phase.step7;
	}
	//	チュートリアルフェイズ　08
	public void Tutorial2_ChangeStep8() {
		TutorialStep2					= Tutorial2Phase.step8;
		tutorial_wait					= 0f;
		
		game_buttons.ButtonCollision( false );
		isCreateEnemyFunc				= true;
		isStatusPaneShow				= true;
		isPlayTimeFunc					= true;
		isCostUp						= true;
		mainCardScreen.contorlCard.SetCardHit( false );
		EnemyCreateMain();
		GamePhase						= PhaseKind.Main;
	}
	//	チュートリアルフェイズ　09
	public void Tutorial2_ChangeStep9() {
		TutorialStep2					= Tutorial2Phase.step9;
		isCreateEnemyFunc				= false;
		isStatusPaneShow				= false;
		isPlayTimeFunc					= false;
		isCharaMoved					= false;
		isCostUp						= false;
		GamePhase						= PhaseKind.TutorialPause;
	}
	//	チュートリアルフェイズ　10
	public void Tutorial2_ChangeStep10() {
		TutorialStep2					= Tutorial2Phase.step10;
	}
	//	チュートリアルフェイズ　11
	public void Tutorial2_ChangeStep11() {
		TutorialStep2					= Tutorial2Phase.step11;
	}
	//	チュートリアルフェイズ　12
	public void Tutorial2_ChangeStep12() {
		TutorialStep2					= Tutorial2Phase.step12;
	}
	//	チュートリアルフェイズ　13
	public void Tutorial2_ChangeStep13() {
		TutorialStep2					= Tutorial2Phase.step13;
	}
	//	チュートリアルフェイズ　14
	public void Tutorial2_ChangeStep14() {
		TutorialStep2					= Tutorial2Phase.step14;
	}
	//	チュートリアルフェイズ　15
	public void Tutorial2_ChangeStep15() {
		TutorialStep2					= Tutorial2Phase.step15;
	}
	//	チュートリアルフェイズ　16
	public void Tutorial2_ChangeStep16() {
		TutorialStep2					= Tutorial2Phase.step16;
		tutorial_wait					= 0f;
	}
	//	チュートリアルフェイズ　17
	public void Tutorial2_ChangeStep17() {
		TutorialStep2					= Tutorial2Phase.step17;
	}
	//	チュートリアルフェイズ　18
	public void Tutorial2_ChangeStep18() {
		TutorialStep2					= Tutorial2Phase.step18;
	}
	//	チュートリアルフェイズ　19
	public void Tutorial2_ChangeStep19() {
		TutorialStep2					= Tutorial2Phase.step19;
	}
	//	チュートリアルフェイズ　20
	public void Tutorial2_ChangeStep20() {
		TutorialStep2					= Tutorial2Phase.step20;
	}
	//	チュートリアルフェイズ　21
	public void Tutorial2_ChangeStep21() {
		TutorialStep2					= Tutorial2Phase.step21;
			
		mainCardScreen.contorlCard.SetSingleCardHit( true, 0 );
		tutorialCharaPut				= new Vector2( 11, 7 );
		
		//	敵、マップ画面を無効にしておく
		isCreateEnemyFunc				= false;
		isMapCharaFunc					= false;
		
		GamePhase						= PhaseKind.Main;
	}
	//	チュートリアルフェイズ　22
	public void Tutorial2_ChangeStep22() {
		TutorialStep2					= Tutorial2Phase.step22;
	}
	//	チュートリアルフェイズ　23
	public void Tutorial2_ChangeStep23() {
		TutorialStep2					= Tutorial2Phase.step23;
	}
	//	チュートリアルフェイズ　24
	public void Tutorial2_ChangeStep24() {
		TutorialStep2					= Tutorial2Phase.step24;
		
		mainCardScreen.contorlCard.SetCardHit( false );
		
		//	敵、マップ画面を有効にしておく
		isCreateEnemyFunc				= true;
		isMapCharaFunc					= true;
		tutorial_wait					= 0f;
	}
	//	チュートリアルフェイズ　25
	public void Tutorial2_ChangeStep25() {
		//	敵の生成と、キャラクターの移動を止めておく
		TutorialStep2					= Tutorial2Phase.step25;
		isCreateEnemyFunc				= false;
		isMapCharaFunc					= false;
		
		isPlayTimeFunc					= false;
		isCostUp						= false;
	}
	//	チュートリアルフェイズ　26
	public void Tutorial2_ChangeStep26() {
		TutorialStep2					= Tutorial2Phase.step26;
	}
	//	チュートリアルフェイズ　27
	public void Tutorial2_ChangeStep27() {
		TutorialStep2					= Tutorial2Phase.step27;
		
		mainCardScreen.contorlCard.SetSingleCardHit( true, 1 );
		tutorialCharaPut				= new Vector2( 10, 6 );
	}
	//	チュートリアルフェイズ　28
	public void Tutorial2_ChangeStep28() {
		TutorialStep2					= Tutorial2Phase.step28;
	}
	//	チュートリアルフェイズ　29
	public void Tutorial2_ChangeStep29() {
		TutorialStep2					= Tutorial2Phase.step29;
	}
	//	チュートリアルフェイズ　30
	public void Tutorial2_ChangeStep30() {
		TutorialStep2					= Tutorial2Phase.step30;
		
		isCreateEnemyFunc				= true;
		isStatusPaneShow				= true;
		isPlayTimeFunc					= true;
		isCostUp						= true;
		isMapCharaFunc					= true;
	}
	//	チュートリアルフェイズ　31
	public void Tutorial2_ChangeStep31() {
		TutorialStep2					= Tutorial2Phase.step31;
	}
	//	チュートリアルフェイズ　32
	public void Tutorial2_ChangeStep32() {
		TutorialStep2					= Tutorial2Phase.step32;
	}
	//	チュートリアルフェイズ　33
	public void Tutorial2_ChangeStep33() {
		TutorialStep2					= Tutorial2Phase.step33;
	}
	//	チュートリアルフェイズ　34
	public void Tutorial2_ChangeStep34() {
		TutorialStep2					= Tutorial2Phase.step34;
	}
	//	チュートリアルフェイズ　35
	public void Tutorial2_ChangeStep35() {
		TutorialStep2					= Tutorial2Phase.step35;
	}
	//	チュートリアルフェイズ　36
	public void Tutorial2_ChangeStep36() {
		TutorialStep2					= Tutorial2Phase.step36;
	}
	//	チュートリアルフェイズ　37
	public void Tutorial2_ChangeStep37() {
		TutorialStep2					= Tutorial2Phase.step37;
		
		if( UsrData.LocalSettings.TutorialFirst == 1 ) {
			GameClearAcquire();
		//	ゲームクリア
			isTutorial_2			= false;
			tutorial_scene_2.SelfDestroy();
		}
		tutorial_scene_2.StepAdd();
	}
	//	チュートリアルフェイズ　38
	public void Tutorial2_ChangeStep38() {
		TutorialStep2					= Tutorial2Phase.step38;
		tutorial_wait					= 0f;
	}
	
	/// <summary>
	/// チュートリアル中のバトルスキルウィンドウを起動する.
	/// </summary>
	private void TutorialBattleWindow()
	{
		TowerCharaPrefab TutorialSkillChara = ( TowerCharaPrefab )mainBattleChara.Tutorial1SkillChara();
		battleWindowManager.TutorialAddWindow( ref TutorialSkillChara, skillOrbManager.SkillOrbList );
	}
	#endregion
	#endregion
	#region 持ってるキャラクターを譲渡し終わったら終了したときの処理
	#endregion
	#endregion
	#region キャラクター制御
	/// <summary>
	/// When the finger moves while a placed tower is touched, the tower is lifted into the hold as
	/// a withdrawal or move and map scrolling stops. In tutorial 5 only steps 35, 36 and 56 allow
	/// this, and only for the unit whose SerialId equals hold_unit_id. Moving while anything is
	/// held plays the swipe SE.
	/// </summary>
	public void CharaTouch() {
		Calrivio.peripheral.Touch touch		= Calrivio.peripheral.Touch.Instance;
		
		//	通常処理
		if( touch.isMoved( 0 ) && touchChara != null ) {
			//	チュートリアル５の操作制限
			if( isTutorial_5 ) {
				switch( tutorial_scene_5.Phase ) {
				case newtutorial_5_1.TutorialPhase.step35:
				case newtutorial_5_1.TutorialPhase.step36:
				case newtutorial_5_1.TutorialPhase.step56:
					if( hold_unit_id != touchChara.SerialId ) {
						return;
					}
					break;
				default:
					return;
				}
			}
			Logger.battle.log("touch.isMoved( 0 ) && this.touchChara != null");
			if( touchChara.isHoldChk() && touchChara.canPickup ) {
				mainHold.Add( touchChara, ObjectHoldKind.TowerDelete );
				if( debug_area ) {
					mainMap.contorlMap.CharaPutPosInit( mainHold.controlHoldChara.NowHoldChara );
				}
				if( mapCameraScript != null ) {
					mapCameraScript.isMapScroll				= false;
				}
			}
		}
		if( touch.isMoved( 0 ) && mainHold.isHoldCharaChk() ) {
			CharaSwipeSE();
		}
	}
	/// <summary>
	/// Ensures the swipe SE plays once per drag; the card, item and tower select handlers reset it.
	/// </summary>
	private bool Ui_Swipe	= false;
	public void CharaSwipeReset() {
		Ui_Swipe		= false;
	}
	public void CharaSwipeSE() {
		if( Ui_Swipe ) {
			return;
		}
		//	SE鳴ります
		Ui_Swipe		= true;
		control_sound.SE_Sounds.SE_Play( RuntimeData.GetSE( "16" ) );
	}
	
	/// <summary>
	/// Debug helper: when cost is below 10 it adds a random 0 to 9, otherwise it subtracts a random
	/// 0 to 9.
	/// </summary>
	public void DebugCost() {
		System.Random rand		= new System.Random();
		if( mainCardScreen.contorlCost.CostValue < MaxOrbPoint ) {
			PlayerCostCalculation( rand.Next( MaxOrbPoint ) );
		} else {
			PlayerCostCalculation( -rand.Next( MaxOrbPoint ) );
		}
	}
	
	#region 各種ボタンの表示
	//	デバッグボタンの表示
	public void DebugShow() {
		// Toggles from the treasure counter's current state, so every debug display flips
		// together.
		bool selfDisplay		= !treasureNum.gameObject.activeSelf;
		treasureNum.gameObject.SetActive( selfDisplay );
		nextTime.gameObject.SetActive( selfDisplay );
		PlayerHp.gameObject.SetActive( selfDisplay );
		debugButton.ButtonShow( selfDisplay );
	}
	public void ButtonCollision( bool flag ) {
		debugButton.ButtonCollision( flag );
		game_buttons.ButtonCollision( flag );
	}
	#endregion
	
	//	ホールドしたキャラクターを放す処理
	private void TouchCharaDrop() {
		if( touchChara != null ) {
			//	clear判定
			if( touchChara.getBaseData().charaParameter.Hp <= 0 ) {
				touchChara.getBaseData().vanishChk	= true;
			}
			
			//	放すときの処理
			if( touchChara.isHoldFlag() ) {
				touchChara.setHoldFlag( false );
			}
			TouchChara				= null;
		}
	}
	
	//　触ってるキャラが持ち上げた状態かどうか調べる
	private bool TouchCharaChk(){
		//	持ち上げカードを持ってるかどうか
		if( mainHold.isHoldCharaChk() ) {
			return true;
		}

		//	マップ上から持ち上げキャラを持っているか
		if( touchChara != null && touchChara.isHoldFlag() ) {
			return true;
		} 
		
		return false;
	}
	
	#endregion

	#region クリックイベント
	/// <summary>
	/// Callbacks for the battle side to read current cost and orb count; the character argument is
	/// not used.
	/// </summary>
	public int onCostValue( BaseCharaPrefab bcp ) {
		return mainCardScreen.contorlCost.CostValue;
	}
	
	public int onOrbValue( BaseCharaPrefab bcp ) {
		return skillOrbManager.OrbCount();
	}
	
	public delegate void SkillCostGet( int value );
	public void onSkillCostGet( int value ) {
		PlayerCostCalculation( value );
	}
	/// <summary>
	/// キャラクター画面のカードを押した.
	/// </summary>
	/// <param name="cp">Cp.</param>
	public void controlCardScreen_onSelect( BattleCardPrefab cp ) {
		CharaSwipeReset();
		if( mainCardScreen.contorlCost.CostValue < towerCharaParameter[cp.cardNumber].cost ) {
			Logger.battle.log("コスト足りないのでreturn");
			return;
		}

		//	持ち歩きキャラを作成
		TowerCharaPrefab temp				= new TowerCharaPrefab();
		temp.setCardCharaParameter( cp.charaData );
		mainHold.CardAdd( temp, cp , ObjectHoldKind.TowerCreate);
		
		
		mainMap.contorlMap.CharaPutPosInit( mainHold.controlHoldChara.NowHoldChara );
		mainMap.contorlMap.CharaPutShowStart( mainHold.controlHoldChara.NowHoldChara );
		
		if( mapCameraScript != null ) {
			//	カードを離すまでスクロールを禁止する
			mapCameraScript.isMapScroll				= false;
		}
	}
	
	/// <summary>
	/// Like card selection, but for an item: the hold is filled, placement markers appear and
	/// scrolling stops until release.
	/// </summary>
	public void item_onSelect( ItemObj io ) {
		CharaSwipeReset();
		//	持ち歩きアイテムを作成
		mainHold.ItemAdd( io );
		mainMap.contorlMap.CharaPutPosInit( mainHold.controlHoldChara.NowHoldChara );
		mainMap.contorlMap.PutShowStart( io );
		
		if( mapCameraScript != null ) {
			//	離すまでスクロールを禁止する
			mapCameraScript.isMapScroll				= false;
		}
	}
	
	/// <summary>
	/// Ends any drag. Item holds return their reservation, and a touched tower returns to standing.
	/// The hold is copied into holdCharaData before HoldCharaPrefabDel clears it, so the map
	/// release handlers still see what was dropped. Markers are then removed and scrolling
	/// re-enabled. The cut-in also calls this to cancel drags.
	/// </summary>
	public void controlHoldChara_onDrop( HoldCharaPrefab hcp ) {
		Logger.battle.log( hcp.charaHoldKind );
		
		switch( hcp.charaHoldKind ) {
		case ObjectHoldKind.TowerCreate:
			break;
		case ObjectHoldKind.TowerDelete:
			break;
		case ObjectHoldKind.ItemCreate:
			itemManager.ItemRelease();
			break;
		}
		
		if( touchChara != null ) {
			touchChara.Cond					= BaseCharaPrefab.ECond.stand;
		}
		
		HoldCardRelease();
		HoldTowerRelease();
		//	持ち歩きキャラクターをコピーしておく
	    holdCharaData						= hcp.SelfCopy();
		mainMap.HoldCharaRelease( holdCharaData );
		TouchCharaDrop();
		Logger.battle.log("手放す");
		//	マップ上の行動を終了する
		mainMap.contorlMap.PutShowEnd();
		//	マップ上の表示を終了する
		mainMap.contorlMap.CharaPutPosEnd();
		
		//	マップ入力状態を初期化する
		mainHold.controlHoldChara.HoldCharaPrefabDel();
		if( mapCameraScript != null ) {
			//	カードを離すときにスクロールを再開できるようにする
			mapCameraScript.isMapScroll			= true;
		}
	}
	
	/// <summary>
	/// イベントハンドラ："control → controlMap_onFocusMapRelease"
	/// 持ち上げカードを離す操作を行って、マップ内に置いた時の処理を設定する.
	/// </summary>
	public void controlMap_onFocusMapRelease() {
		switch( holdCharaData.charaHoldKind ) {
		case ObjectHoldKind.TowerCreate:
			HoldCardCreate();
			break;
		case ObjectHoldKind.TowerDelete:
			HoldTowerInSoulCrystal();
			break;
		case ObjectHoldKind.ItemCreate:
			HoldItemCreate();
			break;
		default: break;
		}
	}
	
	/// <summary>
	/// イベントハンドラ："control → controlMap_onOutofMapRelease"
	/// ゲーム画面外で持ち上げ状態解除操作をした時の処理
	/// </summary>
	public void controlMap_onOutofMapRelease() {
		Logger.battle.log("マップ外");
		switch( holdCharaData.charaHoldKind ) {
		case ObjectHoldKind.TowerCreate:
			//	配置不能な処理
			break;
		case ObjectHoldKind.TowerDelete:
			//	配置不能な処理
			break;
		default: break;
		}
	}
	
	/// <summary>
	/// イベントハンドラ："control → controlMap_onHandDrop"
	/// 持ち上げキャラを撤退させる操作を行った場合の処理
	/// </summary>
	public void controlMap_onHandDrop() {
		switch( holdCharaData.charaHoldKind ) {
		case ObjectHoldKind.TowerCreate:
			//	配置不能な処理
			break;
		case ObjectHoldKind.TowerDelete:
			HoldTowerDelete();
			break;
		default: break;
		}
	}
	
	/// <summary>
	/// イベントハンドラ："control → controlMap_onMapSelect"
	/// マップをタッチした時の処理
	/// </summary>
	public void controlMap_onMapSelect( MapPrefab mp ) {
		if( mp.placeKind != MapConst.PlaceKind.HandDrop ) {
			return;
		}
	}
	/// <summary>
	/// イベントハンドラ："control → controlMap_onMapMove"
	/// マップをスライドさせている時の処理
	/// </summary>
	public void controlMap_onMapMove( MapPrefab mp ) {
		if( mp == null ) {
			return;
		}
		if( !TouchCharaChk() ) {
			return;
		}
		switch( mp.placeKind ) {
		case MapConst.PlaceKind.SetTower:
			if( touchChara != null && touchChara.isHoldFlag() ) {
				return;
			}
			break;
		case MapConst.PlaceKind.Treasure:
			break;
		default:return;
		}
	}
	#endregion
	
	/// <summary>
	/// キャラを選択した時のイベント.
	/// </summary>
	private void controlTowerChara_onSelect( TowerCharaPrefab tcp ) {
		CharaSwipeReset();
		if( tcp != null ) {
			TouchChara		= tcp;
			return;
		}
		TouchChara			= null;
	}
	
	//	キャラを単一タッチした時の処理
	private void controlTowerChara_onTaped( TowerCharaPrefab tcp ) {
	
		if( isTutorial_2 ) {
			return;
		}
		if( isTutorial_5 ) {
			switch( tutorial_scene_5.Phase ) {
			case newtutorial_5_1.TutorialPhase.step26:
				//	指定キャラの時のみ進める
				if( tcp == mainBattleChara.Tutorial1SkillChara() ) {
					tutorial_scene_5.StepAdd();
				}
				break;
			default:
				return;
			}
		}
		//	バトルウィンドウが出ていたら二つ目のウィンドウを出さない
		if( battleWindowManager.isWindow() ) {
			if( battleWindowManager.CharaPrefab == tcp ) {
				return;
			}
			//	スキルボタンを押していたら出さない
			if( battleWindowManager.isTpaedButton() ) {
				return;
			}
			battleWindowManager.CloseWindow();
		}
		
		//	他の操作をしてたら解除する
		if( TouchChara != null ) {
			TouchChara			= null;
		}
		
		if( GamePhase != PhaseKind.Main ) {
			return;
		}
		//　キャラクターウィンドウを作成
		TowerCharaPrefab TouchSkillChara	= ( TowerCharaPrefab )tcp;
		
		battleWindowManager.AddWindow( ref TouchSkillChara, skillOrbManager.SkillOrbList );
	}
	
	//	キャラを選択した時のスキル使用チェック
	private bool isSkillActiveCheck( BaseCharaPrefab bcp ) {
		if( !skillOrbManager.CanSkill( bcp ) ) {
			return false;
		}
		if( !bcp.canCondSkil ) {
			return false;
		}
		
		return true;
	}
	
	//	キャラクター制御
	public void onSkillActive( BaseCharaPrefab bcp ) {
		//	操作出来ない状態ならリターン
		if( !isSkillActiveCheck( bcp ) ) {
			return;
		}
		//	キャラクターが持ってるスキルオーブを消す
		skillOrbManager.OrbDelete( bcp.getCharaParameter().attribute, bcp.SpendSkillOrbSelf );
		
		//	オーブマークを更新
		SkillMarkUpdate();
		//	スキル発動の予約
		bcp.SkilActiveBooking();
		
		if( isTutorial_5 ) {
			tutorial_scene_5.StepAdd();
		}
	}
	
	//	タワーキャラ削除操作
	public void controlTowerChara_onDelete( BaseCharaPrefab tcp ) {
		tcp.OccupyMapCharaPut	= true;
		mainCardScreen.DollUsedDelete( tcp );
	}
	
	//	エネミーキャラ削除操作
	public void controlEnemyChara_onDelete( BaseCharaPrefab bcp ) {
		enemyWaveManager.EnemyDeleteChk( bcp.getBaseData().charaParameter.enemyId );
		if( bcp.getBaseData().charaParameter.boss && mainBattleChara.controlEnemyChara.SurvivorBossChk() < 1 ) {
			fildBoss					= false;
		}
	}
	
	//	ドロップチェック操作
	private void controlEnemyChara_onDropChk( BaseCharaPrefab bcp ) {
		Vector3 pos		= bcp.gameObject.transform.position;
		pos.y			+= 0.5f;
		UsrItemContainer itemObject	= UsrData.GameSettings.getDropItem( bcp.CharaPara.enemyId );
		//	与えたダメージに応じて、コストアップ処理
		if( bcp.LastUnderDollTypeData != null ) {
			mainCardScreen.CostCalculation( bcp.LastUnderDollTypeData.OverthrowSc );
		}
		
		Vector3 drop_pos	= Vector3.zero;
		Vector3 scrn_pos	= bcp.gameObject.transform.position;
		//	次にスクリーン上のメインカメラの座標を2Ｄゲームの描けるオブジェクトに切り替える
		drop_pos			= MapCameraObject.camera.WorldToScreenPoint( scrn_pos );
		drop_pos			= GameObjectCommon.allCamera.ScreenToWorldPoint( drop_pos );
		
		//	ドロップ取得不可ならアイテムなし
		if( !bcp.isDropGet ) {
			itemObject			= null;
		}
		
		//	ドロップアイテムが存在するなら
		if( itemObject != null ) {
			switch( itemObject.itemKind ) {
			default:break;
			case ItemKind.coin:
				gameStatusPane.BattleJarManager.coinAdd( drop_pos, itemObject );
				break;
			case ItemKind.stone:
				gameStatusPane.BattleJarManager.stoneAdd( drop_pos, itemObject );
				break;
			case ItemKind.gacha_ticket:
				gameStatusPane.BattleJarManager.ticketAdd( drop_pos, itemObject );
				break;
			case ItemKind.cc_material:
				gameStatusPane.BattleJarManager.coinAdd( drop_pos, itemObject );
				break;
			case ItemKind.unit:
			case ItemKind.spirit_N:
			case ItemKind.spirit_R:
			case ItemKind.spirit_HR:
			case ItemKind.spirit_SR:
			case ItemKind.spirit_SP:
				gameStatusPane.BattleJarManager.spilitAdd( drop_pos, RuntimeData.GetUnitSprite( bcp.getCharaParameter().mstUnit.Id ).Sprites[0], itemObject );
				break;
			}
		}
		
		//	チップドロップアイテムが存在するなら
		UsrItemContainer  chipObject	= UsrData.GameSettings.getChipItem( bcp.getCharaParameter().enemyId );

		if( chipObject != null ) {
			switch( chipObject.itemKind ) {
			case ItemKind.orb:
				if( skillOrbManager.CanOrbAdd( bcp.LastUnderAttribute ) ) {
					gameStatusPane.BattleJarManager.orbAdd( drop_pos, chipObject, bcp.LastUnderAttribute );
				}
				break;
			case ItemKind.holy_water:
			case ItemKind.smoke_ball:
			case ItemKind.pitfall:
			case ItemKind.power_booster:
			case ItemKind.vigor_ball:
				//	アイテムを追加できる場合のみドロップさせる
				if( itemManager.CanAddItem( chipObject.itemKind ) ) {
					gameStatusPane.BattleJarManager.itemAdd( drop_pos, chipObject, bcp.LastUnderAttribute );
				}
				break;
			default:
				break;
			}
		}
		
		//	取ったら取得しないオーブをチェック
		if( chipObject != null ) {
			switch( chipObject.itemKind ) {
			case ItemKind.orb:
			case ItemKind.no_hazure_point_orb:
				//	再抽選以外は処理を飛ばす
				return;
			}
		}
		
		//	チップドロップがnullの場合は再抽選でオーブのドロップチェック
		if( chipObject == null && bcp.LastUnderDollTypeData != null ) {
			// Example with RelotteryOrb 30: a roll of 30 drops an orb of the last attacker's
			// attribute, while 31 adds to orbPoint; at 10 points one rainbow orb drops and the
			// counter returns to 0.
			int relotte			= bcp.LastUnderDollTypeData.RelotteryOrb;
			//	抽選
			if( Env.Random.Next( 0, 100 ) > relotte ){
				//	レインボーオーブポイント加算
				orbPoint++;
				//	最大値に達したらレインボーオーブを獲得できる
				if( orbPoint >= MaxOrbPoint ) {
					orbPoint	-= MaxOrbPoint;
					//	レインボーオーブドロップ
					BaseOrbCreate( drop_pos, CharaAttributeKind.Rainbow );
				}
			} else {
				//	ドロップオーブ
				BaseOrbCreate( drop_pos, bcp.LastUnderAttribute );
			}
		}
	}
	public delegate int onGetValueEvent( BaseCharaPrefab bcp );
	public delegate void OrbCreate( BaseCharaPrefab bcp, CharaAttributeKind attribute, bool anime );

	/// <summary>
	/// オーブが出現した時のイベント処理.
	/// </summary>
	/// <param name="attribute">Attribute.</param>
	/// <param name="anime">If set to <c>true</c> anime.</param>
	public void onOrbCreate( BaseCharaPrefab bcp, CharaAttributeKind attribute, bool anime ) {
		//	アニメーションをしてからオーブを追加
		if( anime ) {
			//	追尾アニメーション
			Vector3 drop_pos		= Vector3.zero;
			if( bcp != null ) {
				Vector3 scrn_pos	= bcp.gameObject.transform.position;
				//	次にスクリーン上のメインカメラの座標を2Ｄゲームの描けるオブジェクトに切り替える
				drop_pos			= MapCameraObject.camera.WorldToScreenPoint( scrn_pos );
				drop_pos			= GameObjectCommon.allCamera.ScreenToWorldPoint( drop_pos );
			}
			BaseOrbCreate( drop_pos, attribute );
		//	アニメーションなしでオーブ追加
		} else {
			skillOrbManager.OrbAdd( attribute );
		}
	} 
	//	元オーブの追加
	private void BaseOrbCreate( Vector3 pos, CharaAttributeKind attribute ) {
		UsrItemContainer item	= UsrItemContainer.OrbCreate();
		if( skillOrbManager.CanOrbAdd( attribute ) ) {
			gameStatusPane.BattleJarManager.orbAdd( pos, item, attribute );
		}
	}

	#region デバッグ機能と登録キャラ削除
	#region デバッグボタンのイベント
	/// <summary>
	/// Speed and pause buttons are ignored during any tutorial.
	/// </summary>
	public void fastForwarding_onGameButton( Control sender, int id, int status ) {
		if( !UsrData.LocalSettings.isTutorial ) {
			//	ゲームスピードを変更する
			gameSpeedManager.SpeedChange();
		}
	}
	
	public void pause_onGameButton( Control sender, int id, int status ) {
		//	ポーズ
		if( !UsrData.LocalSettings.isTutorial ) {
			GamePhase			= PhaseKind.Pause;
		}
	}
	
	public void slow_onDebugButton( Control sender, int id, int status ) {
		//	ｽﾛｰﾓｰｼｮﾝ
		Time.timeScale = 0.5f;
	}
	/// <summary>
	/// Steps the time scale 1, 6, 11, 16, then back to 1 once it is 14 or more.
	/// </summary>
	public void hiSpeed_onDebugButton( Control sender, int id, int status ) {
		//	早送り
		if( Time.timeScale < 14 ) {
			Time.timeScale += 5;
		} else {
			Time.timeScale = 1;
		}
	}
	
	public void cost_onDebugButton( Control sender, int id, int status ) {
		//	最大コスト
		PlayerCostCalculation( 9999 );
	}
	public void hp_onDebugButton( Control sender, int id, int status ) {
		//	最大クリスタルHP
		soulCrystal.DebugHp( 9999 );
	}
	public void show_onDebugButton( Control sender, int id, int status ) {
		//　デバッグボタンの表示非表示
		DebugShow();
		debug_effect = 0;
	}
	public void fastForwarding_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		//	早送り長押しでポーズ
		fastForawadingTouth				= true;
		fastForawadingMesureTime.StartRealtime();
	}
	
	/// <summary>
	/// Each tap advances the button one position; the tap that reaches PosCnt powers up the hand,
	/// and further taps return early. Example with PosCnt 3: taps 1 and 2 move the button, and tap
	/// 3 powers up.
	/// </summary>
	public void unitHandCard_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		if( debugButton.PosCnt <= unitHnadCardNum ) {
			return;
		}
		unitHnadCardNum++;
		if( debugButton.PosCnt <= unitHnadCardNum ) {
			UnitCreateHandCard();
		}
		sender.gameObject.transform.localPosition = debugButton.ButtonPos( unitHnadCardNum );
		control_sound.CV_Play( "c_hn_0001.1_cv" );
	}
	/// <summary>
	/// Toggles the static flag that CharaTouch checks before initialising placement markers.
	/// </summary>
	public void area_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		//　警告エリアを出す
		debug_area						= !debug_area;
	}
	public void effect_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
	}
	public void contract_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		//　カメラをひく
		if( mapCameraScript != null ) {
			mapCameraScript.OrthographicViewSize	+= 0.5f;
		}
	}
	public void expand_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		//	カメラを寄る
		if( mapCameraScript != null ) {
			mapCameraScript.OrthographicViewSize	-= 0.5f;
		}
	}
	public void defenceMax_onDebugButton() {
		//	オートスキルシールドMAX
		mainCardScreen.contorlCard.BlockMax();
	}
	
	public void enhanceDoll_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		mainBattleChara.debug_AllDead();
	}
	public void itemAdd_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		//	アイテムを追加
		itemManager.AddItem( debugButton.ItemKind );
	}
	public void orbAdd_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		//	オーブを追加
		skillOrbManager.OrbAdd( debugButton.OrbAtt );
		SkillMarkUpdate();
	}
	public void orbAllDelete_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		//	オーブを全削除
		skillOrbManager.OrbDeleteAll();
		SkillMarkUpdate();
	}
	public void handReset_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		//　手札リセット
		mainCardScreen.contorlCard.HandReset();
	}
	public void allView_onDebugButton( Control sender, Vector2 pos, Vector2 dif ) {
		//　全体ビュー
		mapCameraScript.ViewChange();
	}
	#endregion
	#endregion

	#region プレイヤーシステム
	

	#region スキルカットイン
	

	//	コストカウント用
	public void PlayerCostCalculation( int add ){
		mainCardScreen.CostCalculation( add );
	}
	
	#endregion
	#endregion

	#region キャラクター1人の処理
	#endregion

	/// <summary>
	/// カットインを宣言
	/// </summary>
	public UnityEngine.GameObject onSkill_CharaCutin( BaseCharaPrefab bcp, UnityEngine.GameObject obj ) {
		//	前のスキルが処理が終わってないままでは二つ目のスキルを判定できない
		if( skill_cutin_prefab != null ) {
			Logger.battle.log("cutin != null : error");
		}
		//	ゲームフェイズ変更 → カットインのRayを遮断
		GamePhase								= PhaseKind.Cutin;
		//	キャラクターウィンドウを閉じる
		battleWindowManager.DeleteWindow();
		//	タッチしてるキャラクターを無効(ドロップ状態へ)
		mainHold.Del();
		
		skillCutinNow_Chara						= bcp;
		
		return obj;
	}
	
	/// <summary>
	/// ソウル獲得時のイベント.
	/// </summary>
	/// <param name="container"></param>
	public void onSoulGetEvent( ContainerKind container ) {
		player_Parameter.getSoul++;
		player_Parameter.getTreasure.ChestAdd( container );
	}

	public delegate void AddItem( UsrItemContainer item, CharaAttributeKind att );
	/// <summary>
	/// Sorts a collected drop. A null item is ignored. Orbs go to the orb manager, usable items to
	/// the item manager with a telop, and anything else is shown and recorded for the result. Unit
	/// drops in the first run of tutorial step 2 are neither shown nor recorded.
	/// </summary>
	public void onAddItem( UsrItemContainer item, CharaAttributeKind att ){
		if( item == null ) {
			return;
		}
		switch( item.itemKind ) {
		case ItemKind.orb:
			skillOrbManager.OrbAdd( att );
			SkillMarkUpdate();
			break;
		case ItemKind.holy_water:
		case ItemKind.smoke_ball:
		case ItemKind.pitfall:
		case ItemKind.power_booster:
		case ItemKind.vigor_ball:
			gameStatusPane.AcquireTelopManager.TelopAdd( item );
			itemManager.AddItem( item.itemKind );
			break;
		default:
			if( UsrData.LocalSettings.isTutorial
				&& UsrData.LocalSettings.TutorialStep == 2
				&& UsrData.LocalSettings.TutorialFirst == 0
				&& item.unitData != null ) {
			} else {
				gameStatusPane.AcquireTelopManager.TelopAdd( item );
				getTreasureChest.Add( item.ID );
			}
			break;
		}
	}
	
	//	スキルオーブ所持状況更新
	public void SkillMarkUpdate() {
		//	タワーキャラパラメータを調べる
		foreach( BaseCharaPrefab chara in mainBattleChara.controlTowerChara.baseCharaPrefab ) {
			if( skillOrbManager.CanSkill( chara ) ) {
				chara.SkillMarkActive	= true;
			} else {
				chara.SkillMarkActive	= false;
			}
		}
	}
	#region システム把握できてない処理
	/// <summary>
	/// Spawns a summoned or gate enemy. A gate searches one route from pos facing (0, −1), while
	/// summoner and default search all routes, pausing the editor if none is found. The copied
	/// parameter gets the route and move stats, is never a boss, and uses enemy ID −9999. The y
	/// coordinate is flipped: height 15 and pos (4, 3) give cell (4, 12).
	/// </summary>
	public void Debug_CreateEnemyTest( Vector2 pos, CharaParameter cp, SummonCreateEnemyKind kind, Vector2 create_position ) {
		Vector2 add_pos					= pos;
		Vector2 add_rot					= new Vector2( 0, -1 );
		bool find						= false;
		ResRoute route;
		switch( kind ) {
		case SummonCreateEnemyKind.gate:
			find						= EnemyWaveManager.CreateResRoute( add_pos, add_rot, out route );
			break;
		default:
		case SummonCreateEnemyKind.summoner:
			find						= EnemyWaveManager.CreateResRouteAll( add_pos, out route, false );
			Debug.Log( find );
			if( !find ) {
				Debug.Break();
			}
			break;
		}
		if( find ) {
			CharaParameter temp_cp				= new CharaParameter( cp );
			temp_cp.route						= route;
			temp_cp.moveType=MstData.LibraryDollTypeData.Get( temp_cp.dollAttackType ).MoveType;
			temp_cp.moveSpeed					= MstData.GetUnit( temp_cp.mstUnit.Id ).MoveSpeedValue;
			temp_cp.boss						= false;
			temp_cp.enemyId						= -9999;
			temp_cp.summon						= true;
			BaseCharaPrefab temp = mainBattleChara.controlEnemyChara.Add( map_data, new Point2( (int)add_pos.x, (int)map_data.Attribute.Height - (int)add_pos.y ), temp_cp, create_position );
		}
	}
	public delegate void CreateEenemy( Vector2 pos, CharaParameter cp, SummonCreateEnemyKind kind, Vector2 create_position );	
	/// <summary>
	/// ユニット召喚の生成指定を行います.
	/// </summary>
	public enum SummonCreateEnemyKind {
		gate,	//	ゲートを作成
		summoner	//	指定生成
	}

	/// <summary>
	/// ユニットの配置換えを行う
	/// 上から配置。
	/// </summary>
	/// <param name="bcp">Bcp.</param>
	public void Hand_UnitPosChange( BaseCharaPrefab bcp, MapRect mr ) {
		#region キャラクターによって配置されたユニットの処理
		if( bcp == null ) {
			return;
		}
		if( !bcp.canPosChange ) {
			Vector3		pos				= bcp.transform.position;
			pos.y						-= 1f;
			CharaBalloon.CharaDir	dir	= CharaBalloon.CharaDir.left;
			if( map_data.Attribute.ViewSize.x  / 64f <= bcp.location.x - 1 ) {
				pos.x					-= 0.75f;
				dir						= CharaBalloon.CharaDir.right;
			} else {
				pos.x+=( 0.75f );
				dir						= CharaBalloon.CharaDir.left;
			}
			gameStatusPane.CharaBalloonManager.AddNoMoveCutin( pos, dir );
			return;
		}
		mainBattleChara.controlProjectile.ProjectileCancel( bcp );
		//	配置先がなければ終了
		if( mr == null ) {
			return;
		}
		bcp.PosChange( mr );
		//	占有禁止
		bcp.AfterMapRect.CharaPut	= false;
		
		battleWindowManager.DeleteWindow( bcp );
		#endregion
	}
	public delegate void PsychicsAttack( BaseCharaPrefab bcp );
	/// <summary>
	/// ユニットの配置換えを行う
	/// マップタッチによる配置換え
	/// </summary>
	/// <param name="bcp">Bcp.</param>
	public void Psychics_UnitPosChange( BaseCharaPrefab bcp ) {
		#region キャラクターによって配置されたユニットの処理
		if( bcp == null ) {
			return;
		}
		mainBattleChara.controlProjectile.ProjectileCancel( bcp );
		MapRect mapRect		= mainMap.contorlMap.PsychicsSelect( bcp );
		if( mapRect == null ) {
			return;
		}
		
		bcp.AfterMapRect		= mapRect;
		//	自分が占有禁止を使用してる
		bcp.AfterMapRect.CharaPut
								= false;
		battleWindowManager.DeleteWindow( bcp );
		#endregion
	}
	public delegate void HariteAttack( BaseCharaPrefab bcp );
	/// <summary>
	/// 機能停止型の撤退処理.
	/// </summary>
	public void HariteAttack_UnitEvacuation( BaseCharaPrefab target ) {
		if( target == null ) {
			return;
		}
		//	本操作
		SpecialDeleteTower( target );
		
		Vector3 add_pos		= Vector3.zero;
		Vector3 scrn_pos	= target.gameObject.transform.position;
		//	次にスクリーン上のメインカメラの座標を2Ｄゲームの描けるオブジェクトに切り替える
		add_pos				= MapCameraObject.camera.WorldToScreenPoint( scrn_pos );
		add_pos				= GameObjectCommon.allCamera.ScreenToWorldPoint( add_pos );
		
		gameStatusPane.BattleJarManager.handAdd( add_pos, RuntimeData.GetUnitSprite( target.getCharaParameter().mstUnit.Id ).Sprites[0], onAddEnd, target );
	}
	public delegate void AddEnd( BaseCharaPrefab bcp );
	public void onAddEnd( BaseCharaPrefab bcp ) {
		//	キャラを存在させないようにする
		if( bcp == null ) {
			return;
		}
		//	本操作
		bcp.Cond							= BaseCharaPrefab.ECond.erase;
	}
	public delegate void ProjectileCancelEvent( BaseCharaPrefab bcp );
	/// <summary>
	/// ユニットの弾をキャンセルさせる.
	/// </summary>
	/// <param name="bcp">Bcp.</param>
	public void ProjectileCancel( BaseCharaPrefab bcp ) {
		if( bcp == null ) {
			return;
		}
		mainBattleChara.controlProjectile.ProjectileCancel( bcp );
	}
	#endregion
	
	
	#region チュートリアルステップ2用チュートリアルフェイズ定義　*numは親クラスで定義オーバーライドの現象防止(パターン３９個)
	/// <summary>
	/// Static, so the current BGM kind survives between scenes. Init resets it to _none_, so the
	/// first BgmChange of each battle always starts a track.
	/// </summary>
	private static class Battle_BGM_Mnager {
		/// <summary>
		/// BGMの種類.
		/// </summary>
		public enum BgmKind {
			_none_,
			noraml,
			pinch,
			boss
		}
		
		static private BgmKind	now_bgm;
		static private BgmKind	back_bgm;
		static private string BGM_NAME_BOSS = "04_ボスクエスト";
		static private string BGM_NAME_PINCH = "88_pinch";
		
		static private string map_bgm = string.Empty;

		/// <summary>
		/// バトルクラスのBGM初期化処理
		/// </summary>
		public static void Init( string map_bgm ) {
			Battle_BGM_Mnager.map_bgm = map_bgm;
			now_bgm	= BgmKind._none_;
		}
		/// <summary>
		/// Ignores a request for the kind already playing; _none_ pauses the music instead of
		/// selecting a track.
		/// </summary>
		public static void BgmChange( BgmKind value ) {
			if( value == now_bgm ) {
				return;
			}
			now_bgm	= value;
			switch( value ) {
			case BgmKind.noraml:
				ui_root.instance.BGM( map_bgm );
				break;
			case BgmKind.boss:
				ui_root.instance.BGM( BGM_NAME_BOSS );
				break;
			case BgmKind.pinch:
				ui_root.instance.BGM( BGM_NAME_PINCH );
				break;
			default:
				ui_root.instance.BGM_pause();
				break;
			}
		}
		/// <summary>
		/// Resume and pause only; the track selected by BgmChange is kept.
		/// </summary>
		public static void BgmPlay() {
			ui_root.instance.BGM_play();
		}
		public static void BgmPause() {
			ui_root.instance.BGM_pause();
		}
	}
	/// <summary>
	/// チュートリアル制御用turorialStep2フェイズ
	/// </summary>
	public enum Tutorial2Phase {
		/// <summary>
		/// テュートリアル未開催
		/// </summary>
		_none									= 0,
		/// <summary>
		/// チュートリアルを開始する
		/// </summary>
		step1									= 1,
		/// <summary>
		/// 主人公キャラ,ナビゲーションキャラ紹介
		/// </summary>
		step2									= 2,
		/// <summary>
		/// ゲームの説明
		/// </summary>
		step3									= 3,
		/// <summary>
		/// 報酬ルット
		/// </summary>
		step4									= 4,
		/// <summary>
		/// 手札カード説明
		/// </summary>
		step5									= 5,
		/// <summary>
		/// 手札カードのコスト数値
		/// </summary>
		step6									= 6,
		/// <summary>
		/// カードは押せることを指示
		/// </summary>
		step7									= 7,
		/// <summary>
		/// 体力マークの説明。
		/// </summary>
		step8									= 8,
		/// <summary>
		/// フィールドモード変更
		/// </summary>
		step9									= 9,
		/// <summary>
		/// 召喚エフェクト説明
		/// </summary>
		step10									= 10,
		/// <summary>
		/// ゲートの召喚指示
		/// </summary>
		step11									= 11,
		/// <summary>
		/// 召喚地点強調
		/// </summary>
		step12									= 12,
		/// <summary>
		/// コスト建造物の配置指示
		/// </summary>
		step13									= 13,
		/// <summary>
		/// もう一つの召喚地点強調
		/// </summary>
		step14									= 14,
		/// <summary>
		/// コスト配置指示
		/// </summary>
		step15									= 15,
		/// <summary>
		/// タップのチュートリアル
		/// </summary>
		step16									= 16,
		/// <summary>
		/// チュートリアルゲーム開始時の台詞
		/// </summary>
		step17									= 17,
		/// <summary>
		/// 本機能説明テロップ
		/// </summary>
		step18									= 18,
		/// <summary>
		/// ズレテロップ
		/// </summary>
		step19									= 19,
		/// <summary>
		/// カードスクロール説明
		/// </summary>
		step20									= 20,
		/// <summary>
		/// スクロールカード説明
		/// </summary>
		step21									= 21,
		/// <summary>
		/// カードすくろーディング説明
		/// </summary>
		step22									= 22,
		/// <summary>
		/// シールドカード選択指示
		/// </summary>
		step23									= 23,
		/// <summary>
		/// シールドカードゲート召喚指示
		/// </summary>
		step24									= 24,
		/// <summary>
		/// 放置プレイ説明
		/// </summary>
		step25									= 25,
		/// <summary>
		/// 時を戻すチュートリアル
		/// </summary>
		step26									= 26,
		/// <summary>
		/// シールドカードゲート召喚指示
		/// </summary>
		step27									= 27,
		/// <summary>
		/// アスランの設置説明
		/// </summary>
		step28									= 28,
		/// <summary>
		/// パワーボールを使おうぜ的な説明
		/// </summary>
		step29									= 29,
		/// <summary>
		/// パワーボール獲得説明
		/// </summary>
		step30									= 30,
		/// <summary>
		/// スキルウィンドウの説明
		/// </summary>
		step31									= 31,
		/// <summary>
		/// スキルボールを手に入れたよ的な説明
		/// </summary>
		step32									= 32,
		/// <summary>
		/// 超必殺技の役割説明
		/// </summary>
		step33									= 33,
		/// <summary>
		/// エルメスで攻撃
		/// </summary>
		step34									= 34,
		/// <summary>
		/// 戦況説明
		/// </summary>
		step35									= 35,
		/// <summary>
		/// ゲームスピードチュートリアル(ゲームスピードチュートリアルチャレンジ)
		/// </summary>
		step36									= 36,
		/// <summary>
		/// ゲーム開始時の最後のテロップ
		/// </summary>
		step37									= 37,
		/// <summary>
		/// ゲームクリア
		/// </summary>
		step38									= 38
	}
	

	#endregion
	#region チュートリアルステップ５用チュートリアルフェイズ定義　*numは親クラスで定義オーバーライドの現象防止(パターン39個)
	/// <summary>
	/// Steps of the tutorial 5 script. Tutorial5_FunctionChangeStep maps the scene's phases onto
	/// these values, and the setter saves the numeric value as TutorialSubStep.
	/// </summary>
	public enum Tutorial5Phase {
		/// <summary>
		/// テュートリアル未開催
		/// </summary>
		_none									= 0,
		/// <summary>
		/// チュートリアルを開始する
		/// </summary>
		step1									= 1,
		/// <summary>
		/// 主人公キャラ,ナビゲーションキャラ紹介
		/// </summary>
		step2									= 2,
		/// <summary>
		/// ゲームの説明
		/// </summary>
		step3									= 3,
		/// <summary>
		/// 報酬ルット
		/// </summary>
		step4									= 4,
		/// <summary>
		/// 手札カード説明
		/// </summary>
		step5									= 5,
		/// <summary>
		/// 手札カードのコスト数値
		/// </summary>
		step6									= 6,
		/// <summary>
		/// カードは押せることを指示
		/// </summary>
		step7									= 7,
		/// <summary>
		/// 体力マークの説明。
		/// </summary>
		step8									= 8,
		/// <summary>
		/// フィールドモード変更
		/// </summary>
		step9									= 9,
		/// <summary>
		/// 召喚エフェクト説明
		/// </summary>
		step10									= 10,
		/// <summary>
		/// ゲートの召喚指示
		/// </summary>
		step11									= 11,
		/// <summary>
		/// 召喚地点強調
		/// </summary>
		step12									= 12,
		/// <summary>
		/// コスト建造物の配置指示
		/// </summary>
		step13									= 13,
		/// <summary>
		/// もう一つの召喚地点強調
		/// </summary>
		step14									= 14,
		/// <summary>
		/// コスト配置指示
		/// </summary>
		step15									= 15,
		/// <summary>
		/// タップのチュートリアル
		/// </summary>
		step16									= 16,
		/// <summary>
		/// チュートリアルゲーム開始時の台詞
		/// </summary>
		step17									= 17,
		/// <summary>
		/// 本機能説明テロップ
		/// </summary>
		step18									= 18,
		/// <summary>
		/// ズレテロップ
		/// </summary>
		step19									= 19,
		/// <summary>
		/// カードスクロール説明
		/// </summary>
		step20									= 20,
		/// <summary>
		/// スクロールカード説明
		/// </summary>
		step21									= 21,
		/// <summary>
		/// カードすくろーディング説明
		/// </summary>
		step22									= 22,
		/// <summary>
		/// シールドカード選択指示
		/// </summary>
		step23									= 23,
		/// <summary>
		/// シールドカードゲート召喚指示
		/// </summary>
		step24									= 24,
		/// <summary>
		/// 放置プレイ説明
		/// </summary>
		step25									= 25,
		/// <summary>
		/// 時を戻すチュートリアル
		/// </summary>
		step26									= 26,
		/// <summary>
		/// シールドカードゲート召喚指示
		/// </summary>
		step27									= 27,
		/// <summary>
		/// アスランの設置説明
		/// </summary>
		step28									= 28,
		/// <summary>
		/// パワーボールを使おうぜ的な説明
		/// </summary>
		step29									= 29,
		/// <summary>
		/// パワーボール獲得説明
		/// </summary>
		step30									= 30,
		/// <summary>
		/// スキルウィンドウの説明
		/// </summary>
		step31									= 31,
		/// <summary>
		/// スキルボールを手に入れたよ的な説明
		/// </summary>
		step32									= 32,
		/// <summary>
		/// 超必殺技の役割説明
		/// </summary>
		step33									= 33,
		/// <summary>
		/// エルメスで攻撃
		/// </summary>
		step34									= 34,
		/// <summary>
		/// 戦況説明
		/// </summary>
		step35									= 35,
		/// <summary>
		/// ゲームスピードチュートリアル(ゲームスピードチュートリアルチャレンジ)
		/// </summary>
		step36									= 36,
		/// <summary>
		/// ゲーム開始時の最後のテロップ
		/// </summary>
		step37									= 37,
		/// <summary>
		/// ゲームクリア
		/// </summary>
		step38									= 38,
		/// <summary>
		/// 第二の敵出現
		/// </summary>
		step39									= 39,
		/// <summary>
		/// 第二の敵出現テロップ
		/// </summary>
		step40									= 40,
		/// <summary>
		/// ボス出現
		/// </summary>
		step41									= 41,
		/// <summary>
		/// ランドステルス説明
		/// </summary>
		step42									= 42,
		/// <summary>
		/// ボスちゃんバトル
		/// </summary>
		step43									= 43,
		/// <summary>
		/// ギミック説明
		/// </summary>
		step44									= 44,
		/// <summary>
		/// アイテム設置説明
		/// </summary>
		step45									= 45,
		/// <summary>
		/// ゲームスピードチュートリアル(ゲームスピードチュートリアルチャレンジ)
		/// </summary>
		step46									= 46,
		/// <summary>
		/// イベントがあるんだよ(複数)
		/// </summary>
		step47									= 47,
		/// <summary>
		/// 最後の手札
		/// </summary>
		step48									= 48,
		/// <summary>
		/// ウインドウ挙動説明
		/// </summary>
		step49									= 49,
		/// <summary>
		/// サテナの特殊行動説明
		/// </summary>
		step50									= 50,
		/// <summary>
		/// ゲートの長距離移動
		/// </summary>
		step51									= 51,
		/// <summary>
		/// ゲートを選択
		/// </summary>
		step52									= 52,
		/// <summary>
		/// ゲートを移動
		/// </summary>
		step53									= 53,
		/// <summary>
		/// ゲート範囲内に撤退
		/// </summary>
		step54									= 54,
		/// <summary>
		/// チュートリアルクリアテロップ
		/// </summary>
		step55									= 55,
		/// <summary>
		/// 今度こそ稼働させたいアイテム
		/// </summary>
		step56									= 56,
		/// <summary>
		/// パワーボール獲得チュートリアル
		/// </summary>
		step57									= 57,
		/// <summary>
		/// パルティータ稼働指示
		/// </summary>
		step58									= 58,
		/// <summary>
		/// パルティータスキル発動指示
		/// </summary>
		step59									= 59,
		/// <summary>
		/// 足止め指示
		/// </summary>
		step60									= 60,
		/// <summary>
		/// 足止め完了
		/// </summary>
		step61									= 61,
		/// <summary>
		/// クロノス起動
		/// </summary>
		step62									= 62,
		/// <summary>
		/// クロノス時空変更
		/// </summary>
		step63									= 63,
		/// <summary>
		/// クロノス発動
		/// </summary>
		step64									= 64,
		/// <summary>
		/// 防衛開始
		/// </summary>
		step65									= 65,
		/// <summary>
		/// 支援開始
		/// </summary>
		step66									= 66,
		/// <summary>
		/// スキル
		/// </summary>
		step67									= 67,
		/// <summary>
		/// ゲームスピードチュートリアル(ゲームスピードチュートリアルチャレンジ)
		/// </summary>
		step68									= 68,
		/// <summary>
		/// 治療開始
		/// </summary>
		step69									= 69,
		/// <summary>
		/// AS：回復
		/// </summary>
		step70									= 70,
		/// <summary>
		/// 真スキルモード
		/// </summary>
		step71									= 71,
		/// <summary>
		/// チュートリアル終了
		/// </summary>
		step72									= 72
	}
	/// <summary>
	/// Same contract as TutorialStep2: step 1 prepares the scene and opens the tutorial 5 menu,
	/// every later step calls the scene's matching StepNInit, and the number is saved locally.
	/// </summary>
	private Tutorial5Phase	TutorialStep5 {
		set {
			tutorialStep5					= value;
			switch( tutorialStep5 ) {
			case Tutorial5Phase.step1:
				//	ボタンを押すのを禁止しておく
				game_buttons.ButtonCollision( false );
				//	100コスト
				player_Parameter.cost								= 100;
				mainCardScreen.contorlCost.SetCost( 100 );
				mainCardScreen.contorlCost.doUpdate_show();
				//	説明キャラのデフォルトスプライト変更
				dami_chara_sprite.sprite							= RuntimeData.GetUnitSprite( supportMstId ).Sprites[3];
				dami_chara_sprite.ResSprite							= RuntimeData.GetUnitSprite( supportMstId );
				dami_chara_sprite.AnimId							= ResUnitSprite.EAnim.STAND_R_ANIM;
				//	カードを押せなくさせる
				mainCardScreen.contorlCard.SetCardHit( false );
				
				newtutorial_5_1.MainUpdate							= this;
				//	チュートリアル挙動開始
				root.showMenu( "newtutorial_5_1" );
				break;
			case Tutorial5Phase.step2:
				tutorial_scene_5.Step2Init();
				break;
			case Tutorial5Phase.step3:
				tutorial_scene_5.Step3Init();
				break;
			case Tutorial5Phase.step4:
				tutorial_scene_5.Step4Init();
				break;
			case Tutorial5Phase.step5:
				tutorial_scene_5.Step5Init();
				break;
			case Tutorial5Phase.step6:
				tutorial_scene_5.Step6Init();
				break;
			case Tutorial5Phase.step7:
				tutorial_scene_5.Step7Init();
				break;
			case Tutorial5Phase.step8:
				tutorial_scene_5.Step8Init();
				break;
			case Tutorial5Phase.step9:
				tutorial_scene_5.Step9Init();
				break;
			case Tutorial5Phase.step10:
				tutorial_scene_5.Step10Init();
				break;
			case Tutorial5Phase.step11:
				tutorial_scene_5.Step11Init();
				break;
			case Tutorial5Phase.step12:
				tutorial_scene_5.Step12Init();
				break;
			case Tutorial5Phase.step13:
				tutorial_scene_5.Step13Init();
				break;
			case Tutorial5Phase.step14:
				tutorial_scene_5.Step14Init();
				break;
			case Tutorial5Phase.step15:
				tutorial_scene_5.Step15Init();
				break;
			case Tutorial5Phase.step16:
				tutorial_scene_5.Step16Init();
				break;
			case Tutorial5Phase.step17:
				tutorial_scene_5.Step17Init();
				break;
			case Tutorial5Phase.step18:
				tutorial_scene_5.Step18Init();
				break;
			case Tutorial5Phase.step19:
				tutorial_scene_5.Step19Init();
				break;
			case Tutorial5Phase.step20:
				tutorial_scene_5.Step20Init();
				break;
			case Tutorial5Phase.step21:
				tutorial_scene_5.Step21Init();
				break;
			case Tutorial5Phase.step22:
				tutorial_scene_5.Step22Init();
				break;
			case Tutorial5Phase.step23:
				tutorial_scene_5.Step23Init();
				break;
			case Tutorial5Phase.step24:
				tutorial_scene_5.Step24Init();
				break;
			case Tutorial5Phase.step25:
				tutorial_scene_5.Step25Init();
				break;
			case Tutorial5Phase.step26:
				tutorial_scene_5.Step26Init();
				break;
			case Tutorial5Phase.step27:
				tutorial_scene_5.Step27Init();
				break;
			case Tutorial5Phase.step28:
				tutorial_scene_5.Step28Init();
				break;
			case Tutorial5Phase.step29:
				tutorial_scene_5.Step29Init();
				break;
			case Tutorial5Phase.step30:
				tutorial_scene_5.Step30Init();
				break;
			case Tutorial5Phase.step31:
				tutorial_scene_5.Step31Init();
				break;
			case Tutorial5Phase.step32:
				tutorial_scene_5.Step32Init();
				break;
			case Tutorial5Phase.step33:
				tutorial_scene_5.Step33Init();
				break;
			case Tutorial5Phase.step34:
				tutorial_scene_5.Step34Init();
				break;
			case Tutorial5Phase.step35:
				tutorial_scene_5.Step35Init();
				break;
			case Tutorial5Phase.step36:
				tutorial_scene_5.Step36Init();
				break;
			case Tutorial5Phase.step37:
				tutorial_scene_5.Step37Init();
				break;
			case Tutorial5Phase.step38:
				tutorial_scene_5.Step38Init();
				break;
			case Tutorial5Phase.step39:
				tutorial_scene_5.Step39Init();
				break;
			case Tutorial5Phase.step40:
				tutorial_scene_5.Step40Init();
				break;
			case Tutorial5Phase.step41:
				tutorial_scene_5.Step41Init();
				break;
			case Tutorial5Phase.step42:
				tutorial_scene_5.Step42Init();
				break;
			case Tutorial5Phase.step43:
				tutorial_scene_5.Step43Init();
				break;
			case Tutorial5Phase.step44:
				tutorial_scene_5.Step44Init();
				break;
			case Tutorial5Phase.step45:
				tutorial_scene_5.Step45Init();
				break;
			case Tutorial5Phase.step46:
				tutorial_scene_5.Step46Init();
				break;
			case Tutorial5Phase.step47:
				tutorial_scene_5.Step47Init();
				break;
			case Tutorial5Phase.step48:
				tutorial_scene_5.Step48Init();
				break;
			case Tutorial5Phase.step49:
				tutorial_scene_5.Step49Init();
				break;
			case Tutorial5Phase.step50:
				tutorial_scene_5.Step50Init();
				break;
			case Tutorial5Phase.step51:
				tutorial_scene_5.Step51Init();
				break;
			case Tutorial5Phase.step52:
				tutorial_scene_5.Step52Init();
				break;
			case Tutorial5Phase.step53:
				tutorial_scene_5.Step53Init();
				break;
			case Tutorial5Phase.step54:
				tutorial_scene_5.Step54Init();
				break;
			case Tutorial5Phase.step55:
				tutorial_scene_5.Step55Init();
				break;
			case Tutorial5Phase.step56:
				tutorial_scene_5.Step56Init();
				break;
			case Tutorial5Phase.step57:
				tutorial_scene_5.Step57Init();
				break;
			case Tutorial5Phase.step58:
				tutorial_scene_5.Step58Init();
				break;
			case Tutorial5Phase.step59:
				tutorial_scene_5.Step59Init();
				break;
			case Tutorial5Phase.step60:
				tutorial_scene_5.Step60Init();
				break;
			case Tutorial5Phase.step61:
				tutorial_scene_5.Step61Init();
				break;
			case Tutorial5Phase.step62:
				tutorial_scene_5.Step62Init();
				break;
			case Tutorial5Phase.step63:
				tutorial_scene_5.Step63Init();
				break;
			case Tutorial5Phase.step64:
				tutorial_scene_5.Step64Init();
				break;
			case Tutorial5Phase.step65:
				tutorial_scene_5.Step65Init();
				break;
			case Tutorial5Phase.step66:
				tutorial_scene_5.Step66Init();
				break;
			case Tutorial5Phase.step67:
				tutorial_scene_5.Step67Init();
				break;
			case Tutorial5Phase.step68:
				tutorial_scene_5.Step68Init();
				break;
			case Tutorial5Phase.step69:
				tutorial_scene_5.Step69Init();
				break;
			case Tutorial5Phase.step70:
				tutorial_scene_5.Step70Init();
				break;
			case Tutorial5Phase.step71:
				tutorial_scene_5.Step71Init();
				break;
			case Tutorial5Phase.step72:
				tutorial_scene_5.Step72Init();
				break;
			}
			UsrData.LocalSettings.TutorialSubStep	= (int)value;
		}
	}
	#endregion
	
	#region チュートリアルフェイズ５
	private bool isTutorial_5	= false;
	private Tutorial5Phase	tutorialStep5;
	public static newtutorial_5_1	tutorial_scene_5;
	/// <summary>
	/// Serial of the only placed unit that CharaTouch lets the player lift in tutorial 5 steps 35,
	/// 36 and 56. The puppet fields hold the card unit IDs captured in card order at steps 35 and
	/// 56.
	/// </summary>
	private long			hold_unit_id;			//	操作を許可するユニット
	private long			puppetA_unit_id;
	private long			puppetB_unit_id;
	private long			puppetC_unit_id;
	private long			puppetD_unit_id;
	private long			puppetE_unit_id;
	/// <summary>
	/// The same pattern as TutorialUpdate_2: the scene is updated except before it exists, then the
	/// step's per-frame function runs.
	/// </summary>
	private void TutorialUpdate_5() {
		switch( tutorialStep5 ) {
		case Tutorial5Phase._none:
		case Tutorial5Phase.step1:
			break;
		default:
			if( tutorial_scene_5 != null ) {
				tutorial_scene_5.doUpdate();
			}
			break;
		}
		switch( tutorialStep5 ) {
		case Tutorial5Phase._none:
			break;
		case Tutorial5Phase.step1:
			Tutorial5_FunctionStep1();
			break;
		case Tutorial5Phase.step2:
			Tutorial5_FunctionStep2();
			break;
		case Tutorial5Phase.step3:
			Tutorial5_FunctionStep3();
			break;
		case Tutorial5Phase.step4:
			Tutorial5_FunctionStep4();
			break;
		case Tutorial5Phase.step5:
			Tutorial5_FunctionStep5();
			break;
		case Tutorial5Phase.step6:
			Tutorial5_FunctionStep6();
			break;
		case Tutorial5Phase.step7:
			Tutorial5_FunctionStep7();
			break;
		case Tutorial5Phase.step8:
			Tutorial5_FunctionStep8();
			break;
		case Tutorial5Phase.step9:
			Tutorial5_FunctionStep9();
			break;
		case Tutorial5Phase.step10:
			Tutorial5_FunctionStep10();
			break;
		case Tutorial5Phase.step11:
			Tutorial5_FunctionStep11();
			break;
		case Tutorial5Phase.step12:
			Tutorial5_FunctionStep12();
			break;
		case Tutorial5Phase.step13:
			Tutorial5_FunctionStep13();
			break;
		case Tutorial5Phase.step14:
			Tutorial5_FunctionStep14();
			break;
		case Tutorial5Phase.step15:
			Tutorial5_FunctionStep15();
			break;
		case Tutorial5Phase.step16:
			Tutorial5_FunctionStep16();
			break;
		case Tutorial5Phase.step17:
			Tutorial5_FunctionStep17();
			break;
		case Tutorial5Phase.step18:
			Tutorial5_FunctionStep18();
			break;
		case Tutorial5Phase.step19:
			Tutorial5_FunctionStep19();
			break;
		case Tutorial5Phase.step20:
			Tutorial5_FunctionStep20();
			break;
		case Tutorial5Phase.step21:
			Tutorial5_FunctionStep21();
			break;
		case Tutorial5Phase.step22:
			Tutorial5_FunctionStep22();
			break;
		case Tutorial5Phase.step23:
			Tutorial5_FunctionStep23();
			break;
		case Tutorial5Phase.step24:
			Tutorial5_FunctionStep24();
			break;
		case Tutorial5Phase.step25:
			Tutorial5_FunctionStep25();
			break;
		case Tutorial5Phase.step26:
			Tutorial5_FunctionStep26();
			break;
		case Tutorial5Phase.step27:
			Tutorial5_FunctionStep27();
			break;
		case Tutorial5Phase.step28:
			Tutorial5_FunctionStep28();
			break;
		case Tutorial5Phase.step29:
			Tutorial5_FunctionStep29();
			break;
		case Tutorial5Phase.step30:
			Tutorial5_FunctionStep30();
			break;
		case Tutorial5Phase.step31:
			Tutorial5_FunctionStep31();
			break;
		case Tutorial5Phase.step32:
			Tutorial5_FunctionStep32();
			break;
		case Tutorial5Phase.step33:
			Tutorial5_FunctionStep33();
			break;
		case Tutorial5Phase.step34:
			Tutorial5_FunctionStep34();
			break;
		case Tutorial5Phase.step35:
			Tutorial5_FunctionStep35();
			break;
		case Tutorial5Phase.step36:
			Tutorial5_FunctionStep36();
			break;
		case Tutorial5Phase.step37:
			Tutorial5_FunctionStep37();
			break;
		case Tutorial5Phase.step38:
			Tutorial5_FunctionStep38();
			break;
		case Tutorial5Phase.step39:
			Tutorial5_FunctionStep39();
			break;
		case Tutorial5Phase.step40:
			Tutorial5_FunctionStep40();
			break;
		case Tutorial5Phase.step41:
			Tutorial5_FunctionStep41();
			break;
		case Tutorial5Phase.step42:
			Tutorial5_FunctionStep42();
			break;
		case Tutorial5Phase.step43:
			Tutorial5_FunctionStep43();
			break;
		case Tutorial5Phase.step44:
			Tutorial5_FunctionStep44();
			break;
		case Tutorial5Phase.step45:
			Tutorial5_FunctionStep45();
			break;
		case Tutorial5Phase.step46:
			Tutorial5_FunctionStep46();
			break;
		case Tutorial5Phase.step47:
			Tutorial5_FunctionStep47();
			break;
		case Tutorial5Phase.step48:
			Tutorial5_FunctionStep48();
			break;
		case Tutorial5Phase.step49:
			Tutorial5_FunctionStep49();
			break;
		case Tutorial5Phase.step50:
			Tutorial5_FunctionStep50();
			break;
		case Tutorial5Phase.step51:
			Tutorial5_FunctionStep51();
			break;
		case Tutorial5Phase.step52:
			Tutorial5_FunctionStep52();
			break;
		case Tutorial5Phase.step53:
			Tutorial5_FunctionStep53();
			break;
		case Tutorial5Phase.step54:
			Tutorial5_FunctionStep54();
			break;
		case Tutorial5Phase.step55:
			Tutorial5_FunctionStep55();
			break;
		case Tutorial5Phase.step56:
			Tutorial5_FunctionStep56();
			break;
		case Tutorial5Phase.step57:
			Tutorial5_FunctionStep57();
			break;
		case Tutorial5Phase.step58:
			Tutorial5_FunctionStep58();
			break;
		case Tutorial5Phase.step59:
			Tutorial5_FunctionStep59();
			break;
		case Tutorial5Phase.step60:
			Tutorial5_FunctionStep60();
			break;
		case Tutorial5Phase.step61:
			Tutorial5_FunctionStep61();
			break;
		case Tutorial5Phase.step62:
			Tutorial5_FunctionStep62();
			break;
		case Tutorial5Phase.step63:
			Tutorial5_FunctionStep63();
			break;
		case Tutorial5Phase.step64:
			Tutorial5_FunctionStep64();
			break;
		case Tutorial5Phase.step65:
			Tutorial5_FunctionStep65();
			break;
		case Tutorial5Phase.step66:
			Tutorial5_FunctionStep66();
			break;
		case Tutorial5Phase.step67:
			Tutorial5_FunctionStep67();
			break;
		case Tutorial5Phase.step68:
			Tutorial5_FunctionStep68();
			break;
		case Tutorial5Phase.step69:
			Tutorial5_FunctionStep69();
			break;
		case Tutorial5Phase.step70:
			Tutorial5_FunctionStep70();
			break;
		case Tutorial5Phase.step71:
			Tutorial5_FunctionStep71();
			break;
		case Tutorial5Phase.step72:
			Tutorial5_FunctionStep72();
			break;
		}
	}
	#region チュートリアルフェイズ進行処理
	private void Tutorial5_FunctionStep1() {
		if( tutorial_scene_5 != null ) {
			tutorial_scene_5.StepAdd();
		}
	}
	private void Tutorial5_FunctionStep2() {
		// Timed steps wait on tutorial_wait: 1.5 seconds here, and 1, 10, 7.5, 17.2, 0.5, 0.5, 3,
		// 8, 1, 4.5 and 4 for steps 7, 9, 14, 21, 27, 37, 39, 42, 46, 51 and 59. Untimed steps
		// wait for taps handled by the scene.
		if( tutorial_wait >= 1.5f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep3() {
		
	}
	private void Tutorial5_FunctionStep4() {
		
	}
	private void Tutorial5_FunctionStep5() {
		
	}
	private void Tutorial5_FunctionStep6() {
		
	}
	private void Tutorial5_FunctionStep7() {
		if( tutorial_wait >= 1f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep8() {
		
	}
	private void Tutorial5_FunctionStep9() {
		if( tutorial_wait >= 10f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	#region ハーデンゲート(sam)
	private void Tutorial5_FunctionStep10() {
	}
	private void Tutorial5_FunctionStep11() {
		//	タップイベントで勝手に進む
	}
	private void Tutorial5_FunctionStep12() {
		
	}
	private void Tutorial5_FunctionStep13() {
		//	タップイベントで勝手に進む
	}
	#endregion
	private void Tutorial5_FunctionStep14() {
		if( tutorial_wait >= 7.5f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep15() {
	}
	private void Tutorial5_FunctionStep16() {
			
	}
	private void Tutorial5_FunctionStep17() {
		//	タップイベントで勝手に進む
	}
	private void Tutorial5_FunctionStep18() {
		
	}
	private void Tutorial5_FunctionStep19() {
		//	タップイベントで勝手に進む
	}
	private void Tutorial5_FunctionStep20() {
		//	タップイベントで勝手に進む
	}
	#region 答え合わせ編
	private void Tutorial5_FunctionStep21() {
		if( tutorial_wait >= 17.2f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep22() {
		//	タップイベントで勝手に進む
	}
	private void Tutorial5_FunctionStep23() {
		//	タップイベントで勝手に進む
	}
	private void Tutorial5_FunctionStep24() {
	}
	private void Tutorial5_FunctionStep25() {
		//	タップイベントで勝手に進む
	}
	#endregion
	#region 撤退処理
	private void Tutorial5_FunctionStep26() {
		//	タップイベントで勝手に進む
	}
	private void Tutorial5_FunctionStep27() {
		if( tutorial_wait >= 0.5f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep28() {
	}
	private void Tutorial5_FunctionStep29() {
		//	タップイベントで勝手に進む
	}
	#endregion
	#region ゲーム内スキル獲得
	private void Tutorial5_FunctionStep30() {
	}
	private void Tutorial5_FunctionStep31() {
	}
	private void Tutorial5_FunctionStep32() {
	}
	private void Tutorial5_FunctionStep33() {
	}
	private void Tutorial5_FunctionStep34() {
	}
	private void Tutorial5_FunctionStep35() {
	}
	private void Tutorial5_FunctionStep36() {
	}
	//	テロップ流すだけ
	private void Tutorial5_FunctionStep37() {
		if( tutorial_wait >= 0.5f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep38() {
	}
	private void Tutorial5_FunctionStep39() {
		if( tutorial_wait >= 3f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep40() {
	}
	private void Tutorial5_FunctionStep41() {
	}
	private void Tutorial5_FunctionStep42() {
		if( tutorial_wait >= 8f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep43() {
		//	タップイベントで勝手に進む
	}
	private void Tutorial5_FunctionStep44() {
		//	タップイベントで勝手に進む
	}
	#region アイテム使用チュートリアル
	private void Tutorial5_FunctionStep45() {
	}
	private void Tutorial5_FunctionStep46() {
		if( tutorial_wait >= 1f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep47() {
	}
	private void Tutorial5_FunctionStep48() {
	}
	private void Tutorial5_FunctionStep49() {
	}
	#endregion
	#region キャラクタースキルチュートリアル
	private void Tutorial5_FunctionStep50() {
		//	タップイベントで勝手に進む
	}
	private void Tutorial5_FunctionStep51() {
		if( tutorial_wait >= 4.5f ) {
			tutorial_scene_5.StepAdd();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep52() {
		//	タップイベントで勝手に進む
	}
	private void Tutorial5_FunctionStep53() {
		//	タップイベントで勝手に進む
	}
	private void Tutorial5_FunctionStep54() {
	}
	private void Tutorial5_FunctionStep55() {
	}
	#region 答え合わせ
	private void Tutorial5_FunctionStep56() {
	}
	private void Tutorial5_FunctionStep57() {
	}
	#endregion
	private void Tutorial5_FunctionStep58() {
	}
	/// <summary>
	/// Ends a repeat run of tutorial 5 after four seconds: progress is reported and saved, the game
	/// fades home, and the tutorial flag is cleared.
	/// </summary>
	private void Tutorial5_FunctionStep59() {
		//	一定時間経過したらホームへ戻る
		if( tutorial_wait >= 4f ) {
			UsrData.tutolialStep( 7, 1 );
			UsrData.LocalSettings.TutorialStep2	= 1;
			fadeToEnd( "ui_home" );
			isTutorial_5			= false;
			tutorial_scene_5.SelfDestroy();
		} else {
			tutorial_wait		+= Time.deltaTime;
		}
	}
	private void Tutorial5_FunctionStep60() {
	}
	private void Tutorial5_FunctionStep61() {
	}
	private void Tutorial5_FunctionStep62() {
	}
	private void Tutorial5_FunctionStep63() {
	}
	private void Tutorial5_FunctionStep64() {
	}
	private void Tutorial5_FunctionStep65() {
	}
	private void Tutorial5_FunctionStep66() {
	}
	private void Tutorial5_FunctionStep67() {
	}
	private void Tutorial5_FunctionStep68() {
	}
	private void Tutorial5_FunctionStep69() {
	}
	private void Tutorial5_FunctionStep70() {
	}
	private void Tutorial5_FunctionStep71() {
	}
	private void Tutorial5_FunctionStep72() {
	}
	#endregion
	#endregion
	#region チュートリアルフェイズ変更
	/// <summary>
	/// Entry point for the tutorial 5 scene; each scene phase runs the matching ChangeStep, and
	/// unknown phases are ignored.
	/// </summary>
	public void Tutorial5_FunctionChangeStep( newtutorial_5_1.TutorialPhase step ) {
		switch( step ) {
		case newtutorial_5_1.TutorialPhase.step1:
			Tutorial5_ChangeStep1();
			break;
		case newtutorial_5_1.TutorialPhase.step2:
			Tutorial5_ChangeStep2();
			break;
		case newtutorial_5_1.TutorialPhase.step3:
			Tutorial5_ChangeStep3();
			break;
		case newtutorial_5_1.TutorialPhase.step4:
			Tutorial5_ChangeStep4();
			break;
		case newtutorial_5_1.TutorialPhase.step5:
			Tutorial5_ChangeStep5();
			break;
		case newtutorial_5_1.TutorialPhase.step6:
			Tutorial5_ChangeStep6();
			break;
		case newtutorial_5_1.TutorialPhase.step7:
			Tutorial5_ChangeStep7();
			break;
		case newtutorial_5_1.TutorialPhase.step8:
			Tutorial5_ChangeStep8();
			break;
		case newtutorial_5_1.TutorialPhase.step9:
			Tutorial5_ChangeStep9();
			break;
		case newtutorial_5_1.TutorialPhase.step10:
			Tutorial5_ChangeStep10();
			break;
		case newtutorial_5_1.TutorialPhase.step11:
			Tutorial5_ChangeStep11();
			break;
		case newtutorial_5_1.TutorialPhase.step12:
			Tutorial5_ChangeStep12();
			break;
		case newtutorial_5_1.TutorialPhase.step13:
			Tutorial5_ChangeStep13();
			break;
		case newtutorial_5_1.TutorialPhase.step14:
			Tutorial5_ChangeStep14();
			break;
		case newtutorial_5_1.TutorialPhase.step15:
			Tutorial5_ChangeStep15();
			break;
		case newtutorial_5_1.TutorialPhase.step16:
			Tutorial5_ChangeStep16();
			break;
		case newtutorial_5_1.TutorialPhase.step17:
			Tutorial5_ChangeStep17();
			break;
		case newtutorial_5_1.TutorialPhase.step18:
			Tutorial5_ChangeStep18();
			break;
		case newtutorial_5_1.TutorialPhase.step19:
			Tutorial5_ChangeStep19();
			break;
		case newtutorial_5_1.TutorialPhase.step20:
			Tutorial5_ChangeStep20();
			break;
		case newtutorial_5_1.TutorialPhase.step21:
			Tutorial5_ChangeStep21();
			break;
		case newtutorial_5_1.TutorialPhase.step22:
			Tutorial5_ChangeStep22();
			break;
		case newtutorial_5_1.TutorialPhase.step23:
			Tutorial5_ChangeStep23();
			break;
		case newtutorial_5_1.TutorialPhase.step24:
			Tutorial5_ChangeStep24();
			break;
		case newtutorial_5_1.TutorialPhase.step25:
			Tutorial5_ChangeStep25();
			break;
		case newtutorial_5_1.TutorialPhase.step26:
			Tutorial5_ChangeStep26();
			break;
		case newtutorial_5_1.TutorialPhase.step27:
			Tutorial5_ChangeStep27();
			break;
		case newtutorial_5_1.TutorialPhase.step28:
			Tutorial5_ChangeStep28();
			break;
		case newtutorial_5_1.TutorialPhase.step29:
			Tutorial5_ChangeStep29();
			break;
		case newtutorial_5_1.TutorialPhase.step30:
			Tutorial5_ChangeStep30();
			break;
		case newtutorial_5_1.TutorialPhase.step31:
			Tutorial5_ChangeStep31();
			break;
		case newtutorial_5_1.TutorialPhase.step32:
			Tutorial5_ChangeStep32();
			break;
		case newtutorial_5_1.TutorialPhase.step33:
			Tutorial5_ChangeStep33();
			break;
		case newtutorial_5_1.TutorialPhase.step34:
			Tutorial5_ChangeStep34();
			break;
		case newtutorial_5_1.TutorialPhase.step35:
			Tutorial5_ChangeStep35();
			break;
		case newtutorial_5_1.TutorialPhase.step36:
			Tutorial5_ChangeStep36();
			break;
		case newtutorial_5_1.TutorialPhase.step37:
			Tutorial5_ChangeStep37();
			break;
		case newtutorial_5_1.TutorialPhase.step38:
			Tutorial5_ChangeStep38();
			break;
		case newtutorial_5_1.TutorialPhase.step39:
			Tutorial5_ChangeStep39();
			break;
		case newtutorial_5_1.TutorialPhase.step40:
			Tutorial5_ChangeStep40();
			break;
		case newtutorial_5_1.TutorialPhase.step41:
			Tutorial5_ChangeStep41();
			break;
		case newtutorial_5_1.TutorialPhase.step42:
			Tutorial5_ChangeStep42();
			break;
		case newtutorial_5_1.TutorialPhase.step43:
			Tutorial5_ChangeStep43();
			break;
		case newtutorial_5_1.TutorialPhase.step44:
			Tutorial5_ChangeStep44();
			break;
		case newtutorial_5_1.TutorialPhase.step45:
			Tutorial5_ChangeStep45();
			break;
		case newtutorial_5_1.TutorialPhase.step46:
			Tutorial5_ChangeStep46();
			break;
		case newtutorial_5_1.TutorialPhase.step47:
			Tutorial5_ChangeStep47();
			break;
		case newtutorial_5_1.TutorialPhase.step48:
			Tutorial5_ChangeStep48();
			break;
		case newtutorial_5_1.TutorialPhase.step49:
			Tutorial5_ChangeStep49();
			break;
		case newtutorial_5_1.TutorialPhase.step50:
			Tutorial5_ChangeStep50();
			break;
		case newtutorial_5_1.TutorialPhase.step51:
			Tutorial5_ChangeStep51();
			break;
		case newtutorial_5_1.TutorialPhase.step52:
			Tutorial5_ChangeStep52();
			break;
		case newtutorial_5_1.TutorialPhase.step53:
			Tutorial5_ChangeStep53();
			break;
		case newtutorial_5_1.TutorialPhase.step54:
			Tutorial5_ChangeStep54();
			break;
		case newtutorial_5_1.TutorialPhase.step55:
			Tutorial5_ChangeStep55();
			break;
		case newtutorial_5_1.TutorialPhase.step56:
			Tutorial5_ChangeStep56();
			break;
		case newtutorial_5_1.TutorialPhase.step57:
			Tutorial5_ChangeStep57();
			break;
		case newtutorial_5_1.TutorialPhase.step58:
			Tutorial5_ChangeStep58();
			break;
		case newtutorial_5_1.TutorialPhase.step59:
			Tutorial5_ChangeStep59();
			break;
		case newtutorial_5_1.TutorialPhase.step60:
			Tutorial5_ChangeStep60();
			break;
		case newtutorial_5_1.TutorialPhase.step61:
			Tutorial5_ChangeStep61();
			break;
		case newtutorial_5_1.TutorialPhase.step62:
			Tutorial5_ChangeStep62();
			break;
		case newtutorial_5_1.TutorialPhase.step63:
			Tutorial5_ChangeStep63();
			break;
		case newtutorial_5_1.TutorialPhase.step64:
			Tutorial5_ChangeStep64();
			break;
		case newtutorial_5_1.TutorialPhase.step65:
			Tutorial5_ChangeStep65();
			break;
		case newtutorial_5_1.TutorialPhase.step66:
			Tutorial5_ChangeStep66();
			break;
		case newtutorial_5_1.TutorialPhase.step67:
			Tutorial5_ChangeStep67();
			break;
		case newtutorial_5_1.TutorialPhase.step68:
			Tutorial5_ChangeStep68();
			break;
		case newtutorial_5_1.TutorialPhase.step69:
			Tutorial5_ChangeStep69();
			break;
		case newtutorial_5_1.TutorialPhase.step70:
			Tutorial5_ChangeStep70();
			break;
		case newtutorial_5_1.TutorialPhase.step71:
			Tutorial5_ChangeStep71();
			break;
		case newtutorial_5_1.TutorialPhase.step72:
			Tutorial5_ChangeStep72();
			break;
		default:break;
		}
	}
	#region 各タップ前処理
	public void Tutorial5_ChangeStep1() {
		
	}
	/// <summary>
	/// Freezes everything for the opening, including item use, and disables cards and skills.
	/// </summary>
	public void Tutorial5_ChangeStep2() {
		TutorialStep5					= Tutorial5Phase.step2;
		tutorial_wait					= 0.0f;
		
		isItemUse						= false;
		isCreateEnemyFunc				= false;
		
		isStatusPaneShow				= false;
		isPlayTimeFunc					= false;
		isCharaMoved					= false;
		isCostUp						= false;
		mainCardScreen.contorlCard.SetCardHit( false );
		mainCardScreen.doUpdate();
		mainBattleChara.SetCreateCanSkillUsed( false );
	}
	public void Tutorial5_ChangeStep3() {
		TutorialStep5					= Tutorial5Phase.step3;
	}
	public void Tutorial5_ChangeStep4() {
		TutorialStep5					= Tutorial5Phase.step4;
	}
	/// <summary>
	/// Only card 0 may be placed, and only on cell (11, 4); HoldCardCreate advances the script on
	/// success. Map units stay frozen.
	/// </summary>
	public void Tutorial5_ChangeStep5() {
		TutorialStep5					= Tutorial5Phase.step5;
		
		mainCardScreen.contorlCard.SetSingleCardHit( true, 0 );
		tutorialCharaPut				= new Vector2( 11, 4 );
		
		isMapCharaFunc					= false;
		GamePhase						= PhaseKind.Main;
	}
	/// <summary>
	/// Moves the allowed card from 0 to 1 and the target to (6, 6).
	/// </summary>
	public void Tutorial5_ChangeStep6() {
		TutorialStep5					= Tutorial5Phase.step6;
		
		mainCardScreen.contorlCard.SetSingleCardHit( false, 0 );
		mainCardScreen.contorlCard.SetSingleCardHit( true, 1 );
		tutorialCharaPut				= new Vector2( 6, 6 );
	}
	public void Tutorial5_ChangeStep7() {
		TutorialStep5					= Tutorial5Phase.step7;
		tutorial_wait					= 0f;
		
		mainCardScreen.contorlCard.SetCardHit( false );
	}
	public void Tutorial5_ChangeStep8() {
		TutorialStep5					= Tutorial5Phase.step8;
	}
	/// <summary>
	/// Restarts all systems and calls EnemyCreateMain once so spawning starts immediately, then
	/// lets the ten-second timer run.
	/// </summary>
	public void Tutorial5_ChangeStep9() {
		//	外部の処理を再稼働させる
		TutorialStep5					= Tutorial5Phase.step9;
		tutorial_wait					= 0f;
		
		isStatusPaneShow				= true;
		isPlayTimeFunc					= true;
		isCostUp						= true;
		isCreateEnemyFunc				= true;
		isMapCharaFunc					= true;
		
		EnemyCreateMain();
	}
	/// <summary>
	/// Freezes everything again and enters the tutorial pause for the next explanation.
	/// </summary>
	public void Tutorial5_ChangeStep10() {
		TutorialStep5					= Tutorial5Phase.step10;
		
		//	外部の処理を停止
		isStatusPaneShow				= false;
		isPlayTimeFunc					= false;
		isCostUp						= false;
		isCreateEnemyFunc				= false;
		isMapCharaFunc					= false;
		GamePhase						= PhaseKind.TutorialPause;
	}
	public void Tutorial5_ChangeStep11() {
		TutorialStep5					= Tutorial5Phase.step11;
		
	}
	public void Tutorial5_ChangeStep12() {
		TutorialStep5					= Tutorial5Phase.step12;
	}
	/// <summary>
	/// Card 2 on (9, 5). Reaching a boss wave while the scene is at step 13 stops spawning and
	/// jumps to step 7, as handled in EnemyCreateMain.
	/// </summary>
	public void Tutorial5_ChangeStep13() {
		
		TutorialStep5					= Tutorial5Phase.step13;
		
		mainCardScreen.contorlCard.SetSingleCardHit( true, 2 );
		tutorialCharaPut				= new Vector2( 9, 5 );
		
		GamePhase						= PhaseKind.Main;
	}
	public void Tutorial5_ChangeStep14() {
		TutorialStep5					= Tutorial5Phase.step14;
		tutorial_wait					= 0f;
		
		isStatusPaneShow				= true;
		isPlayTimeFunc					= true;
		isCostUp						= true;
		isCreateEnemyFunc				= true;
		isMapCharaFunc					= true;
	}
	public void Tutorial5_ChangeStep15() {
		TutorialStep5					= Tutorial5Phase.step15;
		
		isStatusPaneShow				= false;
		isPlayTimeFunc					= false;
		isCostUp						= false;
		isCreateEnemyFunc				= false;
		isMapCharaFunc					= false;
		GamePhase						= PhaseKind.TutorialPause;
	}
	public void Tutorial5_ChangeStep16() {
		TutorialStep5					= Tutorial5Phase.step16;
	}
	public void Tutorial5_ChangeStep17() {
		TutorialStep5					= Tutorial5Phase.step17;
	}
	public void Tutorial5_ChangeStep18() {
		TutorialStep5					= Tutorial5Phase.step18;
	}
	public void Tutorial5_ChangeStep19() {
		TutorialStep5					= Tutorial5Phase.step19;
	}
	/// <summary>
	/// Card 4 on (9, 7), in the Main phase so the drag can run.
	/// </summary>
	public void Tutorial5_ChangeStep20() {
		TutorialStep5					= Tutorial5Phase.step20;
		
		mainCardScreen.contorlCard.SetSingleCardHit( true, 4 );
		tutorialCharaPut				= new Vector2( 9, 7 );
		GamePhase						= PhaseKind.Main;
	}
	public void Tutorial5_ChangeStep21() {
		TutorialStep5					= Tutorial5Phase.step21;
		
		tutorial_wait					= 0f;
		
		isStatusPaneShow				= true;
		isPlayTimeFunc					= true;
		isCostUp						= true;
		isCreateEnemyFunc				= true;
		isMapCharaFunc					= true;
	}
	public void Tutorial5_ChangeStep22() {
		TutorialStep5					= Tutorial5Phase.step22;
		
		isStatusPaneShow				= false;
		isPlayTimeFunc					= false;
		isCostUp						= false;
		isCreateEnemyFunc				= false;
		isMapCharaFunc					= false;
		GamePhase						= PhaseKind.TutorialPause;
	}
	public void Tutorial5_ChangeStep23() {
		TutorialStep5					= Tutorial5Phase.step23;
	}
	public void Tutorial5_ChangeStep24() {
		TutorialStep5					= Tutorial5Phase.step24;
	}
	public void Tutorial5_ChangeStep25() {
		TutorialStep5					= Tutorial5Phase.step25;
	}
	public void Tutorial5_ChangeStep26() {
		TutorialStep5					= Tutorial5Phase.step26;
	}
	//	ウィンドウ出現を指摘
	public void Tutorial5_ChangeStep27() {
		TutorialStep5					= Tutorial5Phase.step27;
		tutorial_wait					= 0f;
		TutorialBattleWindow();
		GamePhase						= PhaseKind.Main;
	}
	public void Tutorial5_ChangeStep28() {
		TutorialStep5					= Tutorial5Phase.step28;
	}
	public void Tutorial5_ChangeStep29() {
		TutorialStep5					= Tutorial5Phase.step29;
		
	}
	public void Tutorial5_ChangeStep30() {
		TutorialStep5					= Tutorial5Phase.step30;
		//	機能の再開
		isStatusPaneShow				= true;
		isPlayTimeFunc					= true;
		isCostUp						= true;
		isCreateEnemyFunc				= true;
		isMapCharaFunc					= true;
		GamePhase						= PhaseKind.Main;
	}
	public void Tutorial5_ChangeStep31() {
		TutorialStep5					= Tutorial5Phase.step31;
		
		isStatusPaneShow				= false;
		isPlayTimeFunc					= false;
		isCostUp						= false;
		isCreateEnemyFunc				= false;
		isMapCharaFunc					= false;
		GamePhase						= PhaseKind.TutorialPause;
	}
	public void Tutorial5_ChangeStep32() {
		TutorialStep5					= Tutorial5Phase.step32;
	}
	public void Tutorial5_ChangeStep33() {
		TutorialStep5					= Tutorial5Phase.step33;
	}
	public void Tutorial5_ChangeStep34() {
		TutorialStep5					= Tutorial5Phase.step34;
	}
	/// <summary>
	/// Captures the unit IDs of the first four non-null cards in card order and lets only the first
	/// be lifted. Dragging and map units are enabled, while card updates stay off.
	/// </summary>
	public void Tutorial5_ChangeStep35() {
		TutorialStep5					= Tutorial5Phase.step35;
		
		int cnt	= 0;
		foreach( BattleCardPrefab card in mainCardScreen.CardList ) {
			if( card == null) {
				continue;
			}
			switch( cnt ) {
			case 0:	puppetA_unit_id	= card.CardUnitId;	break;
			case 1:	puppetB_unit_id	= card.CardUnitId;	break;
			case 2:	puppetC_unit_id	= card.CardUnitId;	break;
			case 3:	puppetD_unit_id	= card.CardUnitId;	break;
			}
			cnt++;
		}
		hold_unit_id		= puppetA_unit_id;
		isCharaMoved		= true;
		
		isMapCharaFunc		= true;
		isCardUpdate		= false;
		GamePhase			= PhaseKind.Main;
	}
	/// <summary>
	/// Switches the liftable unit to the third captured card.
	/// </summary>
	public void Tutorial5_ChangeStep36() {
		TutorialStep5					= Tutorial5Phase.step36;
		
		hold_unit_id		= puppetC_unit_id;
	}
	public void Tutorial5_ChangeStep37() {
		TutorialStep5					= Tutorial5Phase.step37;
		tutorial_wait					= 0f;
		
		isCharaMoved					= false;
		
		GamePhase						= PhaseKind.TutorialPause;
	}
	public void Tutorial5_ChangeStep38() {
		TutorialStep5					= Tutorial5Phase.step38;
	}
	/// <summary>
	/// Re-enables card updates with unit dragging still off, and returns to Main.
	/// </summary>
	public void Tutorial5_ChangeStep39() {
		TutorialStep5					= Tutorial5Phase.step39;
		tutorial_wait					= 0f;
		
		//	ここでキャラクター操作以外の画面操作を再開させる
		isCardUpdate					= true;
		GamePhase						= PhaseKind.Main;
	}
	public void Tutorial5_ChangeStep40() {
		TutorialStep5					= Tutorial5Phase.step40;
		GamePhase						= PhaseKind.TutorialPause;
	}
	/// <summary>
	/// Card 3 on (5, 6); HoldCardCreate accepts this step only on that cell.
	/// </summary>
	public void Tutorial5_ChangeStep41() {
		TutorialStep5					= Tutorial5Phase.step41;
		
		mainCardScreen.contorlCard.SetSingleCardHit( true, 3 );
		tutorialCharaPut				= new Vector2( 5, 6 );
		GamePhase						= PhaseKind.Main;
	}
	public void Tutorial5_ChangeStep42() {
		TutorialStep5					= Tutorial5Phase.step42;
		tutorial_wait					= 0f;
		
		isCreateEnemyFunc				= true;
		isMapCharaFunc					= true;
		
		isStatusPaneShow				= true;
		isPlayTimeFunc					= true;
		isCostUp						= true;
		GamePhase						= PhaseKind.Main;
	}
	public void Tutorial5_ChangeStep43() {
		TutorialStep5					= Tutorial5Phase.step43;
		GamePhase						= PhaseKind.TutorialPause;
	}
	public void Tutorial5_ChangeStep44() {
		TutorialStep5					= Tutorial5Phase.step44;
	}
	//	アイテムを使わせる
	public void Tutorial5_ChangeStep45() {
		TutorialStep5					= Tutorial5Phase.step45;
		isItemUse						= true;
		tutorialCharaPut				= new Vector2( 9, 7 );
		
		isCreateEnemyFunc				= false;
		isMapCharaFunc					= false;
		isStatusPaneShow				= false;
		isPlayTimeFunc					= false;
		isCostUp						= false;
		
		GamePhase						= PhaseKind.Main;
	}
	public void Tutorial5_ChangeStep46() {
		TutorialStep5					= Tutorial5Phase.step46;
		tutorial_wait					= 0f;
		isItemUse						= false;
	}
	public void Tutorial5_ChangeStep47() {
		TutorialStep5					= Tutorial5Phase.step47;
	}
	public void Tutorial5_ChangeStep48() {
		TutorialStep5					= Tutorial5Phase.step48;
	}
	public void Tutorial5_ChangeStep49() {
		TutorialStep5					= Tutorial5Phase.step49;
	}
	
	public void Tutorial5_ChangeStep50() {
		TutorialStep5					= Tutorial5Phase.step50;
	}
	public void Tutorial5_ChangeStep51() {
		TutorialStep5					= Tutorial5Phase.step51;
		tutorial_wait					= 0f;
		
		GamePhase						= PhaseKind.Main;
		//	時間計測・エネミーの生成を再開させる
		isCreateEnemyFunc				= true;
		isMapCharaFunc					= true;
		isStatusPaneShow				= true;
		isPlayTimeFunc					= true;
		isCostUp						= true;
	}
	public void Tutorial5_ChangeStep52() {
		TutorialStep5					= Tutorial5Phase.step52;
		
		GamePhase						= PhaseKind.TutorialPause;
	}
	public void Tutorial5_ChangeStep53() {
		TutorialStep5					= Tutorial5Phase.step53;
	}
	public void Tutorial5_ChangeStep54() {
		TutorialStep5					= Tutorial5Phase.step54;
	}
	public void Tutorial5_ChangeStep55() {
		TutorialStep5					= Tutorial5Phase.step55;
	}
	//	配置チュートリアル
	public void Tutorial5_ChangeStep56() {
		TutorialStep5					= Tutorial5Phase.step56;
		
		int cnt	= 0;
		foreach( BattleCardPrefab card in mainCardScreen.CardList ) {
			if( card == null) {
				continue;
			}
			switch( cnt ) {
			case 0:	puppetA_unit_id	= card.CardUnitId;	break;
			case 1:	puppetB_unit_id	= card.CardUnitId;	break;
			case 2:	puppetC_unit_id	= card.CardUnitId;	break;
			case 3:	puppetD_unit_id	= card.CardUnitId;	break;
			case 4:	puppetE_unit_id	= card.CardUnitId;	break;
			}
			cnt++;
		}

		hold_unit_id		= puppetE_unit_id;
		tutorialCharaPut	= new Vector2( 4, 5 );
		
		//	画面キャラクター操作以外の画面操作を停止
		isStatusPaneShow	= false;
		isPlayTimeFunc		= false;
		isCostUp			= false;
		isCreateEnemyFunc	= false;
		isCardUpdate		= false;
		isCharaMoved		= true;
		isMapCharaFunc		= false;
		
		GamePhase			= PhaseKind.Main;
	}
	public void Tutorial5_ChangeStep57() {
		TutorialStep5					= Tutorial5Phase.step57;
		tutorial_wait					= 0f;
		
		//	機能的にゲームを復活させる
		isStatusPaneShow				= true;
		isPlayTimeFunc					= true;
		isCostUp						= true;
		isCreateEnemyFunc				= true;
		isCardUpdate					= true;
		isMapCharaFunc					= true;
		
	}
	/// <summary>
	/// A first run sends results and ends the tutorial here; a repeat run advances to step 59,
	/// which returns home after four seconds.
	/// </summary>
	public void Tutorial5_ChangeStep58() {
		TutorialStep5					= Tutorial5Phase.step58;
		if( UsrData.LocalSettings.TutorialFirst == 1 ) {
			GameClearAcquire();
		//	ゲームクリア
			isTutorial_5						= false;
			tutorial_scene_5.SelfDestroy();
		} else {
			tutorial_scene_5.StepAdd();
		}
	}
	public void Tutorial5_ChangeStep59() {
		//	二週目用のチュートリアル
		TutorialStep5					= Tutorial5Phase.step59;
		tutorial_wait					= 0f;
	}
	public void Tutorial5_ChangeStep60() {
		TutorialStep5					= Tutorial5Phase.step60;
	}
	public void Tutorial5_ChangeStep61() {
		TutorialStep5					= Tutorial5Phase.step61;
	}
	public void Tutorial5_ChangeStep62() {
		TutorialStep5					= Tutorial5Phase.step62;
	}
	public void Tutorial5_ChangeStep63() {
		TutorialStep5					= Tutorial5Phase.step63;
	}
	public void Tutorial5_ChangeStep64() {
		TutorialStep5					= Tutorial5Phase.step64;
	}
	public void Tutorial5_ChangeStep65() {
		TutorialStep5					= Tutorial5Phase.step65;
	}
	public void Tutorial5_ChangeStep66() {
		TutorialStep5					= Tutorial5Phase.step66;
	}
	public void Tutorial5_ChangeStep67() {
		TutorialStep5					= Tutorial5Phase.step67;
	}
	public void Tutorial5_ChangeStep68() {
		TutorialStep5					= Tutorial5Phase.step68;
	}
	public void Tutorial5_ChangeStep69() {
		TutorialStep5					= Tutorial5Phase.step69;
	}
	public void Tutorial5_ChangeStep70() {
		TutorialStep5					= Tutorial5Phase.step70;
	}
	public void Tutorial5_ChangeStep71() {
		TutorialStep5					= Tutorial5Phase.step71;
	}
	public void Tutorial5_ChangeStep72() {
		TutorialStep5					= Tutorial5Phase.step72;
	}
	//	終了
	public void Tutorial5_ChangeEnd() {
		//	ゲームクリア演出に行く
		if( tutorial_scene_5 != null ) {
			Destroy( tutorial_scene_5.gameObject );
		}
		GameClearAcquire();
	}
	#endregion
	#endregion
	#endregion
	#endregion
	#endregion
}
