/*
 * Runs a two-level quest picker: a stage list, then the maps of a tapped stage, with m_mode
 * tracking the current level. Static open_mode and open_stage, set through set() before the screen
 * opens, choose which stage to scroll to and whether to open its maps at once. Tapping a map
 * creates the quest game. A map not yet cleared first enters support_chara mode, where a dialog
 * shows the leader unit loaded in onLoad, and OK there fades to ui_quest_friend_select, as a
 * cleared map does directly. The back button steps back one level and leaves the scene only from
 * the stage list.
 */
using UnityEngine;

public class ui_quest_old : ui_template {
	public enum eMode {
		stage = 0,
		map,
		support_chara,
	}

	/// <summary>
	/// Read by onInit; a map open_mode is reset to stage after use, so it applies to one visit
	/// only.
	/// </summary>
	static eMode open_mode;
	private static int open_stage = 1;


	[SerializeField]
	ui_quest_stageSelect stageSelect;
	[SerializeField]
	questMapSelect mapSelect;
	[SerializeField]
	GameObject dialog_prefab;
	[SerializeField]
	GameObject backGround;
	private DollSurplusDialog doll_surplus_dialog;

	[SerializeField]
	GameObject supportCharaDialogPrefab;
	private SupportCharaDialog support_chara_dialog;

	[SerializeField]
	CharaSprite dami_chara_sprite;

	/// <summary>
	/// Last tapped map, kept across visits; it picks the explanation text in SupportCharaPhase. The
	/// hundreds give the stage, e.g. 101 is stage 1.
	/// </summary>
	private static int map_id = 101;
	int supportMstId;
	/// <summary>
	/// Starts at stage, the first member; the tap handlers and onBackTaped move it between the
	/// three levels.
	/// </summary>
	eMode m_mode;

	[SerializeField] private GameObject mapLabelPrefab;
	private stageLabel quest_map_select_dialog;

	public static void set() {
		open_mode = ui_quest_old.eMode.stage;
		// Opens the stage list at the player's advance on sheet 1.
		open_stage = pot.UsrData.Status.QuestAdvance.GetAdvanceStageNumber(1);
	}

	public static void set( eMode open_mode, int open_stage ) {
		ui_quest_old.open_mode = open_mode;
		ui_quest_old.open_stage = open_stage;
	}

	protected override bool onLoad() {

		// クエスト関連共通アセットのロード
		RuntimeData.requestLoadBundle( "quest", null );

		// The leader unit serves as the support character; onInit needs its sprite loaded.
		supportMstId = CommonFunction.LeaderCharaLoad();
		RuntimeData.requestLoadUnit( pot.MstData.LibraryUnit.Get( supportMstId ), null );

		this.StartCoroutine( RuntimeData.loadResource() );
		return true;
	}

	protected override bool onLoading() {
		return !RuntimeData.isLoading;
	}

	protected override bool onInit() {
		DollSurplusCheck( dialog_prefab, out doll_surplus_dialog );

		if ( backGround != null ) backGround.SetActive( true );

		// A player with no advance on sheet 1 starts at the first master stage, and that advance
		// is initialised.
		if( pot.UsrData.Status.QuestAdvance.GetAdvanceStageNumber( 1 ) == 0 )
		{
			open_stage = pot.MstData.LibraryQuestStage.StageData[ 0 ].StageID;
			pot.UsrData.Status.QuestAdvance.InitAdvance( 1 );
		}

		this.root.telopBar.Text
			= pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Quest).Sentence;

		stageSelect.init();
		mapSelect.gameObject.SetActive( false );
		mapSelect.onTapedEvent += mapSelect_onTaped;
		stageSelect.onTapedEvent += stageSelect_onTaped;

		// An open_stage of 0 falls back to the player's advance on sheet 1.
		if( open_stage == 0 )
		{
			open_stage = pot.UsrData.Status.QuestAdvance.GetAdvanceStageNumber( 1 );
		}

		stageSelect.scrollByStageID( open_stage );

		// Map mode selects the stage and opens its maps as if it had been tapped, then resets
		// open_mode so the next visit opens on the stage list.
		if ( open_mode == ui_quest_old.eMode.map) {
			stageSelect.selectByStageID( open_stage );

			stageSelect_onTaped( null, open_stage, 0 );
			title = global::commonButtons.eState.quest_map;
			open_mode = eMode.stage;
		} else {
			title = global::commonButtons.eState.quest_stage;
		}

		SceneBase.BGM("62_Stage_Select");


		dami_chara_sprite.sprite = RuntimeData.GetUnitSprite( supportMstId ).Sprites[ 3 ];
		dami_chara_sprite.ResSprite = RuntimeData.GetUnitSprite( supportMstId );
		dami_chara_sprite.AnimId = ResUnitSprite.EAnim.STAND_R_ANIM;


		return base.onInit();
	}

	public override void dispose()
	{
		// クエスト関連共通アセットの開放
		RuntimeData.unloadBundle( "quest", true );

		base.dispose();
	}

	protected override bool onUpdate()
	{
		// お知らせがループから切り替わったときには即時に更新
		if (this.root.telopBar.LoopChange)
		{
			this.root.telopBar.Text
				= pot.MstData.LibraryTelopData.GetTelopData(pot.MstLibraryTelopData.SecenKind.Quest).Sentence;
		}

		DollSurplusDialogUpdate( doll_surplus_dialog );

		QuestMain();
		return base.onUpdate();
	}

	public override void onBackTaped() {
		UnityEngine.Debug.Log("onBackTaped");
		// Goes up one level: the map list returns to the stage list, and the support dialog
		// returns to the map list with mapSelect back at y 0.
		switch ( m_mode ) {
			case eMode.stage:
				fadeToBack();
				break;
			case eMode.map:
				stageSelect.SelectIcon = stageIcon.eState.open;
				stageSelect.SbfPhase = ui_quest_stageSelect.StageBackFadePhase.show;

				mapSelect.gameObject.SetActive( false );
				mapSelect.clear();
				this.commonButtons.show( global::commonButtons.eState.quest_stage );
				m_mode = eMode.stage;
				break;
			case eMode.support_chara:
				if ( support_chara_dialog != null ) support_chara_dialog.Close();
				Vector3 pos = mapSelect.transform.localPosition;
				pos.y = 0;
				mapSelect.transform.localPosition = pos;
				mapSelect.show();
				m_mode = eMode.map;
				break;
		}
	}


	void stageSelect_onTaped( Control sender, int stage_id, int status ) {
		mapSelect.gameObject.SetActive( true );
		mapSelect.show( stage_id );
		this.commonButtons.show( global::commonButtons.eState.quest_map );
		m_mode = eMode.map;
	}

	void mapSelect_onTaped( Control sender, int map_id, int status ) {
		switch ( m_mode ) {
			case eMode.stage:
			case eMode.map:
				ui_quest_old.map_id = map_id;
				// Integer division gives the stage, e.g. map 1203 gives stage 12.
				open_stage = ( map_id / 100 );
				pot.UsrData.createQuestGame( pot.MstData.CreateReferenceMapId( 1, 1, 1 ), open_stage, map_id );

				// A map not yet cleared goes through support_chara mode first; an old dialog is
				// destroyed so that SupportCharaPhase builds a fresh one on the next update.
				if ( pot.UsrData.StageClear.isNew( map_id ) ) {
					m_mode = eMode.support_chara;
					if ( support_chara_dialog == null ) return; {
					support_chara_dialog.destroy();
					support_chara_dialog = null;
					}
				}
				else {
					fadeToEnd("ui_quest_friend_select");
				}

				break;
			case eMode.support_chara:
				// In support_chara mode, another map tap starts the quest without waiting for the
				// dialog.
				questStart_onTaped();
				break;
		}
	}

	void questStart_onTaped() {
		fadeToEnd( "ui_quest_friend_select" );
	}

	private void QuestMain() {
		switch ( m_mode ) {
			case eMode.stage:
				break;
			case eMode.map:
				break;
			case eMode.support_chara:
				SupportCharaPhase();
				break;
		}
		// Outside support_chara mode, a dialog is destroyed once it reports isEnd.
		if ( m_mode != eMode.support_chara ) {
			if ( support_chara_dialog == null ) return;
			if ( support_chara_dialog.isEnd ) {
				support_chara_dialog.destroy();
				support_chara_dialog = null;
			}
		}
	}

	void SupportCharaPhase() {
		if ( support_chara_dialog == null ) {
			// Built on the first frame of the mode, with text chosen by map_id and the player's
			// Zokusei, and parented to this screen.
			support_chara_dialog = SupportCharaDialog.show( supportCharaDialogPrefab, dami_chara_sprite, pot.MstData.LibraryTextData[ pot.MstData.LibraryQuestExplainData[ map_id, pot.UsrData.Status.Zokusei ] ] );
			support_chara_dialog.transform.parent = transform;
			Vector3 pos = support_chara_dialog.transform.localPosition;
			pos.z = -10;
			support_chara_dialog.transform.localPosition = pos;
			return;
		}

		// Checked every frame until the dialog ends; OK fades to friend select, and any other
		// result leaves the mode unchanged.
		if ( support_chara_dialog.isEnd == false ) return;

		CommonDialog.eResult result = support_chara_dialog.result;
		if ( result == CommonDialog.eResult.ok ) {
			questStart_onTaped();
		}
	}

}
